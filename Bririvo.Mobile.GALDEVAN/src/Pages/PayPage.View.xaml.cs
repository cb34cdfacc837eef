/*
 * Builds the bill-payment page in code: a warning alert, then, while payment is allowed, either
 * the list of order groups or, once a group is selected, the payment form for it. Bindings without
 * a source resolve against the page's binding context by property name, while the group template
 * binds some values to the page itself. The pay button is enabled only while both the payer-name
 * and email validators report valid. Resources are read from the page first, then from the
 * application.
 */
using CommunityToolkit.Maui.Behaviors;
using CommunityToolkit.Maui.Converters;
using CommunityToolkit.Maui.Views;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using System;
using System.Text.RegularExpressions;
using Bririvo.Common.Mobile.Controls;
using Bririvo.Mobile.GALDEVAN.Controls;
using Bririvo.Mobile.GALDEVAN.Pages.Base;
using Bririvo.Services.Acquiring.Abstractions;

namespace Bririvo.Mobile.GALDEVAN.Pages
{
    public partial class PayPage : AppPayPageBase, IQueryAttributable
    {
        private PayPage page;
        /// <summary>
        /// Kept as fields so the pay button's enabled state can bind to their IsValid values.
        /// </summary>
        private TextValidationBehavior nameValidator;
        private EmailValidationBehavior emailValidator;
        private CheckAgreement hospitalPrepayAgreement;
        private CheckAgreement personalDataAgreement;

        /// <summary>
        /// The page-level converters are registered first, so later GetResource calls for those
        /// keys find them in the page's own resources.
        /// </summary>
        private void InitializeComponent()
        {
            page = this;
            Title = "Оплата счетов";

            Resources.Add("PayPageDescriptionConverter", new PayPageDescriptionConverter());
            Resources.Add("PayPageQuantityVisibleConverter", new PayPageQuantityVisibleConverter());
            Resources.Add("PayPageGroupHeaderVisibleConverter", new PayPageGroupHeaderVisibleConverter());
            Resources.Add("PayPageGroupButtonVisibleConverter", new PayPageGroupButtonVisibleConverter());
            Resources.Add("SelectedDescriptionsConverter", new ListToStringConverter { Separator = "\n" });

            var root = new VerticalStackLayout { VerticalOptions = LayoutOptions.Start };

            var warningAlert = new Alert();
            warningAlert.SetBinding(Alert.MessageProperty, "WarningMessage");
            warningAlert.SetValue(Alert.IconGlyphProperty, GetResource("CircleExclamationIconGlyph"));
            warningAlert.BackgroundColor = (Color)GetResource("Warning");
            root.Children.Add(warningAlert);

            var payContent = new VerticalStackLayout();
            payContent.SetBinding(VisualElement.IsVisibleProperty, "IsPayAllowed");

            var groups = new VerticalStackLayout();
            groups.SetBinding(BindableLayout.ItemsSourceProperty, "Data");
            groups.SetBinding(VisualElement.IsVisibleProperty, new Binding("SelectedGroup", converter: (IValueConverter)GetResource("IsNullConverter")));
            BindableLayout.SetItemTemplate(groups, new DataTemplate(LoadGroupTemplate));
            payContent.Children.Add(groups);

            var selectedGroupBlock = new ContentBlock();
            selectedGroupBlock.SetBinding(VisualElement.IsVisibleProperty, new Binding("SelectedGroup", converter: (IValueConverter)GetResource("IsNotNullConverter")));

            var selectedGroupContent = new VerticalStackLayout
            {
                Spacing = (double)GetResource("Spacing_M"),
                Margin = (Thickness)GetResource("Thickness_M_S")
            };

            var summary = new VerticalStackLayout { Spacing = (double)GetResource("Spacing_S") };

            var amountRow = new HorizontalStackLayout { Spacing = (double)GetResource("Spacing_S") };
            amountRow.Children.Add(new Label
            {
                Text = "К оплате",
                FontSize = (double)GetResource("Font_XL"),
                HorizontalOptions = LayoutOptions.Start,
                VerticalOptions = LayoutOptions.Center,
                FontFamily = (string)GetResource("FontFamilyBold")
            });

            var amountLabel = new Label
            {
                FontSize = (double)GetResource("Font_XL"),
                FontFamily = (string)GetResource("FontFamilyBold"),
                TextColor = (Color)GetResource("Brand"),
                VerticalOptions = LayoutOptions.Center
            };
            amountLabel.SetBinding(Label.TextProperty, new Binding("SelectedGroup.SelectedAmount", converter: (IValueConverter)GetResource("AmountConverter")));
            amountRow.Children.Add(amountLabel);
            summary.Children.Add(amountRow);

            var descriptionsRow = new HorizontalStackLayout { Spacing = (double)GetResource("Spacing_M") };
            descriptionsRow.SetBinding(VisualElement.IsVisibleProperty, new Binding("SelectedGroup.SelectedDescriptions.Count", converter: (IValueConverter)GetResource("IntToBoolConverter")));
            descriptionsRow.Children.Add(new BoxView
            {
                Color = (Color)GetResource("Brand"),
                WidthRequest = 5d
            });

            var descriptionsLabel = new Label();
            descriptionsLabel.SetBinding(Label.TextProperty, new Binding("SelectedGroup.SelectedDescriptions", converter: (IValueConverter)GetResource("SelectedDescriptionsConverter")));
            descriptionsRow.Children.Add(descriptionsLabel);
            summary.Children.Add(descriptionsRow);
            selectedGroupContent.Children.Add(summary);

            var payerEntry = new Entry { StyleId = "payer", Placeholder = "ФИО плательщика" };
            payerEntry.SetBinding(Entry.TextProperty, "PayerText");
            nameValidator = new TextValidationBehavior
            {
                Flags = ValidationFlags.ValidateOnAttaching | ValidationFlags.ValidateOnValueChanged,
                MinimumLength = 1,
                RegexPattern = "(\\w+)\\s+(\\w+).*",
                RegexOptions = RegexOptions.Singleline
            };
            payerEntry.Behaviors.Add(nameValidator);
            selectedGroupContent.Children.Add(payerEntry);

            var emailEntry = new Entry
            {
                StyleId = "email",
                Placeholder = "Email для отправки чека",
                Keyboard = Keyboard.Email
            };
            emailEntry.SetBinding(Entry.TextProperty, "EmailText");
            emailValidator = new EmailValidationBehavior
            {
                Flags = ValidationFlags.ValidateOnAttaching | ValidationFlags.ValidateOnValueChanged
            };
            emailEntry.Behaviors.Add(emailValidator);
            selectedGroupContent.Children.Add(emailEntry);

            hospitalPrepayAgreement = new CheckAgreement();
            hospitalPrepayAgreement.SetValue(CheckAgreement.TypeProperty, CheckAgreementType.HospitalPrepay);
            selectedGroupContent.Children.Add(hospitalPrepayAgreement);

            personalDataAgreement = new CheckAgreement();
            personalDataAgreement.SetValue(CheckAgreement.TypeProperty, CheckAgreementType.PersonalData);
            selectedGroupContent.Children.Add(personalDataAgreement);

            var payButton = new AppTextIconButton { Text = "Оплатить картой" };
            payButton.SetValue(AppTextIconButton.IconGlyphProperty, "\uF09D");
            payButton.SetBinding(Button.CommandProperty, "PayCommand");
            payButton.SetBinding(VisualElement.IsEnabledProperty, new MultiBinding
            {
                Converter = (IMultiValueConverter)GetResource("AllTrueConverter"),
                Bindings =
                {
                    new Binding("IsValid", source: nameValidator),
                    new Binding("IsValid", source: emailValidator)
                }
            });
            selectedGroupContent.Children.Add(payButton);

            var errorLabel = new Label { Style = (Style)GetResource("ValidationErrorLabel") };
            errorLabel.SetBinding(Label.TextProperty, "ErrorMessage");
            selectedGroupContent.Children.Add(errorLabel);

            var ordersButton = new AppTextIconButton
            {
                Text = "Показать список счетов",
                Style = (Style)GetResource("AppTextIconButton_Link"),
                CommandParameter = "ShowOrders"
            };
            ordersButton.SetValue(AppTextIconButton.IconGlyphProperty, "\uF570");
            ordersButton.SetBinding(Button.CommandProperty, "NavigateCommand");
            selectedGroupContent.Children.Add(ordersButton);

            selectedGroupBlock.Content = selectedGroupContent;
            payContent.Children.Add(selectedGroupBlock);
            root.Children.Add(payContent);

            Content = root;
        }

        /// <summary>
        /// One group of orders: the groups' message above the first of several groups, its orders, and the
        /// button that opens the group for payment with the amount of its selected orders.
        /// </summary>
        private object LoadGroupTemplate()
        {
            var layout = new VerticalStackLayout();

            var messageLabel = new Label
            {
                Margin = (Thickness)GetResource("Thickness_M_S"),
                FontSize = (double)GetResource("Font_S"),
                TextColor = (Color)GetResource("Muted"),
                HorizontalTextAlignment = TextAlignment.Center
            };
            messageLabel.SetBinding(Label.TextProperty, new Binding("AcquiringGroupsMessage", source: this));
            // The converter receives the whole Data collection and this group, so it can decide
            // which group shows the message.
            messageLabel.SetBinding(VisualElement.IsVisibleProperty, new MultiBinding
            {
                Converter = (IMultiValueConverter)GetResource("PayPageGroupHeaderVisibleConverter"),
                Bindings = { new Binding("Data", source: this), new Binding(".") }
            });
            layout.Children.Add(messageLabel);

            var orders = new VerticalStackLayout();
            // Each group item is itself the collection of its orders.
            orders.SetBinding(BindableLayout.ItemsSourceProperty, ".");
            BindableLayout.SetItemTemplate(orders, new DataTemplate(CreatePaymentItemView));
            layout.Children.Add(orders);

            var selectButton = new AppTextIconButton
            {
                Margin = (Thickness)GetResource("Thickness_M_S"),
                HorizontalOptions = LayoutOptions.Center
            };
            selectButton.SetBinding(Button.TextProperty, new Binding("SelectedAmount", stringFormat: "Оплатить {0}", converter: (IValueConverter)GetResource("AmountConverter")));
            selectButton.SetBinding(Button.CommandProperty, new Binding("SelectGroupCommand", source: this));
            // The group is passed to SelectGroupCommand as its parameter.
            selectButton.SetBinding(Button.CommandParameterProperty, ".");
            selectButton.SetBinding(VisualElement.IsVisibleProperty, new Binding("SelectedAmount", converter: (IValueConverter)GetResource("PayPageGroupButtonVisibleConverter")));
            layout.Children.Add(selectButton);

            return layout;
        }

        private object GetResource(string key)
        {
            if (Resources.TryGetValue(key, out var value))
            {
                return value;
            }

            value = Application.Current!.Resources[key];
            // Platform-specific doubles are unwrapped so callers can cast the result straight to
            // double.
            return value is OnPlatform<double> onPlatform ? (double)onPlatform : value;
        }

    }
}
