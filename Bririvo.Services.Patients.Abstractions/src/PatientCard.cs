/*
 * Parses free-form medical card text into a normalized number with a type prefix, and reads and
 * writes it as a plain JSON string. The constructor keeps only the digits and puts a hyphen before
 * the last two. It takes the type from the caller, or infers it from the prefix of the raw text,
 * and then prepends the matching prefix. TryCreate wraps the constructor to reject empty input or
 * fewer than three digits.
 */
namespace Bririvo.Services.Patients.Abstractions
{
	using System.Text.RegularExpressions;
	using Newtonsoft.Json;

	public class PatientCard
	{
		public PatientCard(string card, PatientCardType? type = null)
		{
			// Empty input returns at once, leaving Card null, Type at its default Ambulatory and
			// IsValid false.
			if (string.IsNullOrEmpty(card))
			{
				return;
			}
			var number = Regex.Replace(card, @"[^\d]+", "");
			this.IsValid = number.Length >= 3;
			// Example: "A12345" gives digits "12345" and NumberSplitted "123-45", later prefixed
			// to Card "A123-45"; a single digit stays unsplit.
			this.Card = this.NumberSplitted = number.Length >= 2 ? number[..^2] + "-" + number[^2..] : number;

			if (type != null)
			{
				this.Type = (PatientCardType)type;
			}
			else
			{
				// Both the Latin and the Cyrillic letter A are accepted; the check runs on the raw
				// text, so a leading space or lowercase letter falls through to Hospital.
				if (card.StartsWith("A") || card.StartsWith("А"))
				{
					this.Type = PatientCardType.Ambulatory;
				}
				else if (card.StartsWith("ДС"))
				{
					this.Type = PatientCardType.DayHospital;
				}
				else
				{
					this.Type = PatientCardType.Hospital;
				}
			}
			// Hospital cards get no prefix, so their Card equals NumberSplitted.
			switch (Type)
			{
				case PatientCardType.Ambulatory:
					Card = "A" + Card;
					break;
				case PatientCardType.DayHospital:
					Card = "ДС" + Card;
					break;
			}
		}

		public string Card { get; set; }
		public string NumberSplitted { get; set; }
		public PatientCardType Type { get; set; }

		public bool IsValid { get; }

		public static bool TryCreate(string card, out PatientCard patientCard)
		{
			return TryCreate(card, null, out patientCard);
		}
		public static bool TryCreate(string card, PatientCardType? type, out PatientCard patientCard)
		{
			patientCard = null;
			if (string.IsNullOrEmpty(card))
			{
				return false;
			}
			var pc = new PatientCard(card, type);
			if (pc.IsValid)
			{
				patientCard = pc;
				return true;
			}
			else
			{
				patientCard = null;
				return false;
			}
		}

		public override string ToString()
		{
			return this.Card;
		}

		/// <summary>
		/// Compares only the Card text, so two null references are equal, and so are a null
		/// reference and a card built from empty input.
		/// </summary>
		public static bool operator ==(PatientCard a, PatientCard b)
		{
			return a?.Card == b?.Card;
		}
		public static bool operator !=(PatientCard a, PatientCard b)
		{
			return !(a == b);
		}
	}

	public enum PatientCardType
	{
		Ambulatory,
		Hospital,
		DayHospital
	}

	public class PatientCardJsonConverter : JsonConverter<PatientCard>
	{
		public override void WriteJson(JsonWriter writer, PatientCard value, JsonSerializer serializer)
		{
			writer.WriteValue(value.Card);
		}

		/// <summary>
		/// Reading builds the card without a type, so the type is inferred again from the prefix
		/// that WriteJson stored.
		/// </summary>
		public override PatientCard ReadJson(JsonReader reader, System.Type objectType, PatientCard existingValue, bool hasExistingValue, JsonSerializer serializer)
		{
			if (reader.Value is null)
			{
				return null;
			}
			return new PatientCard((string)reader.Value);
		}
	}
}
