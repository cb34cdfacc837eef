/*
 * Applies up to three optional text transforms in a fixed order: cutting to ChunkLength with
 * ChunkSuffix, removing RedundantTextCategory text, then spacing hyphens in long words.
 */
using System.Globalization;
using Microsoft.Maui.Controls;
using Bririvo.Common.Extensions;

namespace Bririvo.Common.Mobile.Converters;

public class TextTransformConverter : IValueConverter
{
	public int? ChunkLength { get; set; }
	public string ChunkSuffix { get; set; } = "...";
	public TextExtensions.RedundantTextCategoryName? RedundantTextCategory { get; set; }
	public int HyphenSpaceLetters { get; set; }

	public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
	{
		// A null value becomes empty text and a non-string value uses its string form.
		string text = value?.ToString() ?? string.Empty;

		if (ChunkLength.HasValue)
			text = text.GetChunk(ChunkLength.Value, ChunkSuffix);

		if (RedundantTextCategory.HasValue)
			text = text.RemoveRedundantText(RedundantTextCategory.Value);

		// Words are split on single spaces and a word's length counts its hyphens, so with
		// HyphenSpaceLetters 6 "north-west" becomes "north- west" while "a-b" stays.
		if (HyphenSpaceLetters > 0)
		{
			text = string.Join(' ', text.Split(' ')
				.Select(o => o.Contains('-') && o.Length >= HyphenSpaceLetters
					? o.Replace("-", "- ")
					: o));
		}

		return text;
	}

	public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		=> throw new NotImplementedException();
}
