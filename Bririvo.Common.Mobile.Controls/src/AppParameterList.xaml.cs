using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using Maui.BindableProperty.Generator.Core;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using Bririvo.Common.Mobile.Messages;

namespace Bririvo.Common.Mobile.Controls;

/// <summary>
/// XAML control библиотеки компонентов вывода параметров приложения
/// </summary>
/// <seealso cref="ContentView" />
public partial class AppParameterList
{
    [AutoBindable(DefaultValue = "true")]
    private bool _clipboardEnabled;

    [AutoBindable(DefaultValue = "false")]
    private bool _clipboardToggled;

    [AutoBindable]
    private Style _layoutStyle;

    [AutoBindable]
    private Style _checkBoxStyle;

    [AutoBindable]
    private Style _titleStyle;

    [AutoBindable]
    private Style _textStyle;

    [AutoBindable]
    private View _emptyView;

    [AutoBindable]
    private ObservableRangeCollection<AppParameterListItem> _items;

    [AutoBindable]
    private ObservableCollection<AppParameterListItem> _clipboardItems;

    /// <summary>
    /// Конструктор элемента управления.
    /// </summary>
    public AppParameterList()
	{
        Items = [];
        ClipboardItems = [];
        ClipboardItems.CollectionChanged += async (sender, e) =>
        {
            string clipboardText = null;
            foreach (var item in ClipboardItems)
                clipboardText += $"{item.Title}:\n{item.Text}\n\n";

            if (clipboardText != null)
                clipboardText = clipboardText.Trim('\n');

            // Every add, remove or clear of ClipboardItems rewrites the whole clipboard from the
            // current list. Two checked items give "T1:\nV1\n\nT2:\nV2" after the trailing
            // newlines are trimmed. With an empty list the text stays null.
            await Clipboard.SetTextAsync(clipboardText);

            // Сообщение о добавлении или удалении элемента либо об очистке буфера обмена
            string message = null;
            // Clear raises a Reset with both item lists null, which gives the cleared message. Add
            // carries NewItems and Remove carries OldItems.
            if (e.NewItems != null || e.OldItems != null)
                message = e.NewItems?.Count > 0 
                    ? "Текст добавлен в буфер обмена" 
                    : "Текст удален из буфера обмена";
            else if (e.NewItems == null)
                message = "Буфер обмена очищен";

            if (message != null)
                WeakReferenceMessenger.Default.Send(new ClipboardMessage(new ClipboardMessageData(message)));
        };

        InitializeComponent();
	}

    /// <summary>
    /// Событие переключения обработки нажатия элемента на добавление в буфер обмена.
    /// </summary>
    /// <param name="obj">Объект</param>
    [RelayCommand]
    public void ToggleClipboard(AppParameterListItem obj)
    {
        // With clipboard use disabled, or no item passed, the double-tap changes nothing.
        if (!ClipboardEnabled || obj == null) 
            return;

        // Переключаем свойство
        ClipboardToggled = !ClipboardToggled;
        // Switching the mode off is handled in OnPropertyChanged. Switching it on also checks the
        // double-tapped item, so the selection starts with it.
        if (ClipboardToggled)
        {
            // Помечаем выбранный элемент и добавляем его в буфер обмена
            obj.IsChecked = true;
            ClipboardItems.Add(obj);
        }
    }

    /// <summary>
    /// Выбор параметра приложения для включения/исключения из буфера обмена.
    /// </summary>
    /// <param name="obj">Объект</param>
    [RelayCommand]
    public void AddToClipboard(AppParameterListItem obj)
    {
        if (!ClipboardEnabled || obj == null) 
            return;

        // A check-box tap flips the item, so the same entry is never added twice while its state
        // stays in step with the list.
        obj.IsChecked = !obj.IsChecked;

        // Включить или исключить элемент в буфера обмена
        if (obj.IsChecked)
            ClipboardItems.Add(obj);
        else
            ClipboardItems.Remove(obj);
    }

    /// <summary>
    /// Запускается при изменении любого свойства объекта
    /// </summary>
    /// <param name="propertyName">Имя измененного свойства</param>
    protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
    {
        // Leaving clipboard mode must uncheck every item and empty the clipboard list. Otherwise
        // the next double-tap would start with stale selections.
        base.OnPropertyChanged(propertyName);

        // Если выключили режим буфера обмена, снимаем отметки с элементов и очищаем буфер
        if (propertyName == nameof(ClipboardToggled) && !ClipboardToggled)
        {
            foreach (var item in Items)
                item.IsChecked = false;

            // Clearing fires CollectionChanged once, so the clipboard is rewritten and the cleared
            // message is sent after the checks are removed.
            ClipboardItems.Clear();
        }
    }
}
