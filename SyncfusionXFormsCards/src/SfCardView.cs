using System;
using System.Collections.Generic;
using Syncfusion.XForms.Border;
using Syncfusion.XForms.Themes;
using Xamarin.Forms;

namespace Syncfusion.XForms.Cards
{
    /// <summary>
    /// Specifies the position of the indicator in card.
    /// </summary>
    public enum IndicatorPosition
    {
        /// <summary>
        /// Indicates left.
        /// </summary>
        Left,
        /// <summary>
        /// Indicates top
        /// </summary>
        Top,
        /// <summary>
        /// Indicates right
        /// </summary>
        Right,
        /// <summary>
        /// Indicates bottom
        /// </summary>
        Bottom
    }

    /// <summary>
    /// Specifies the direction where the card is dismissed in GridLayout.
    /// </summary>
    public enum DismissDirection
    {
        /// <summary>
        /// Indicates left.
        /// </summary>
        Left,
        /// <summary>
        /// Indicates right.
        /// </summary>
        Right
    }

    /// <summary>
    /// Specifies the direction where the card is dismissed in StackLayout.
    /// </summary>
    public enum CardSwipeDirection
    {
        /// <summary>
        /// Indicates left.
        /// </summary>
        Left,
        /// <summary>
        /// Indicates right.
        /// </summary>
        Right
    }

    /// <summary>
    /// A view that can be used to display information in a card like visuals that supports swipe to dismiss functionality.
    /// </summary>
    /// <remarks><para>Card view supports the following features
    /// 1. Indicator support for four side 
    /// 2. Inbuilt support for dismiss
    /// 3. Flexibility for changing the dismiss key by using <see cref="IsDismissed"/> property
    /// </para></remarks>
    /// <example>
    /// # [XAML](#tab/tabid-xaml)
    /// <code><![CDATA[
    /// <cardLayout:SfCardView/>
    /// <code><![CDATA[
    /// ]]>
    /// </code></example>
    [ContentProperty(nameof(SfCardView.Content))]
    [System.ComponentModel.DesignTimeVisible(true)]
    public partial class SfCardView : SfBorder, IParentThemeElement
    {
        #region Fields

        /// <summary>
        /// Content is stored here and forwarded into the inner content view, because base.Content
        /// is always the fixed stack that holds the indicator strip and the content.
        /// </summary>
        public static readonly BindableProperty ContentProperty = BindableProperty.Create(nameof(Content), typeof(View), typeof(SfCardView), null, BindingMode.Default, null, OnContentChanged);

        /// <summary>
        /// The initial defaults come from the theme helper, but the constructor then overwrites
        /// background and corner radius, so those helper values are replaced on every new instance.
        /// </summary>
        public static readonly BindableProperty BackgroundColorProperty = BindableProperty.Create("BackgroundColor", typeof(Color),
              typeof(SfCardView), SfCardViewThemehelper.GetBackgroundColor(), propertyChanged: OnBackgroundColorPropertyChanged);

        public static readonly BindableProperty BorderWidthProperty = BindableProperty.Create("BorderWidth", typeof(double),
             typeof(SfCardView), SfCardViewThemehelper.GetBorderWidth(), propertyChanged: OnBorderWidthPropertyChanged);

        public static readonly BindableProperty BorderColorProperty = BindableProperty.Create("BorderColor", typeof(Color),
            typeof(SfCardView), SfCardViewThemehelper.GetBorderColor(), propertyChanged: OnBorderColorPropertyChanged);

        public static readonly BindableProperty HasShadowProperty = BindableProperty.Create("HasShadow", typeof(bool),
            typeof(SfCardView), false, propertyChanged: OnHasShadowPropertyChanged);

        /// <summary>
        /// Only a change to true acts; setting it back to false raises nothing and does not restore
        /// a hidden card or a removed child.
        /// </summary>
        public static readonly BindableProperty IsDismissedProperty = BindableProperty.Create("IsDismissed", typeof(bool),
            typeof(SfCardView), false, propertyChanged: OnIsDismissedPropertyChanged);

        public static readonly BindableProperty ShadowColorProperty = BindableProperty.Create("ShadowColor", typeof(Color),
            typeof(SfCardView), Color.Accent, propertyChanged: OnShadowColorPropertyChanged);

        public static readonly BindableProperty CornerRadiusProperty = BindableProperty.Create("CornerRadius", typeof(Thickness),
            typeof(SfCardView), SfCardViewThemehelper.GetCornerRadius(), propertyChanged: OnCornerRadiusPropertyChanged);

        public static readonly BindableProperty IndicatorColorProperty = BindableProperty.Create("IndicatorColor", typeof(Color),
            typeof(SfCardView), SfCardViewThemehelper.GetIndicatorColor(), propertyChanged: OnIndicatorColorChanged);

        /// <summary>
        /// Thickness is applied as WidthRequest for Left and Right positions and as HeightRequest
        /// for Top and Bottom.
        /// </summary>
        public static readonly BindableProperty IndicatorThicknessProperty = BindableProperty.Create("IndicatorThickness", typeof(double),
            typeof(SfCardView), 5d, propertyChanged: OnIndicatorThicknessChanged);

        /// <summary>
        /// The callback runs only when the value differs from the stored one, so the default Left
        /// never runs it; the constructor's child order, horizontal stack and strip width serve as
        /// the Left layout until another position is set.
        /// </summary>
        public static readonly BindableProperty IndicatorPositionProperty = BindableProperty.Create(nameof(IndicatorPosition), typeof(IndicatorPosition),
            typeof(SfCardView), IndicatorPosition.Left, propertyChanged: OnIndicatorPositionChanged);

        /// <summary>
        /// When false, the card's pan recognizer ignores pans.
        /// </summary>
        public static readonly BindableProperty SwipeToDismissProperty = BindableProperty.Create(nameof(SwipeToDismiss), typeof(bool),
            typeof(SfCardView), false);

        /// <summary>
        /// When true, a swipe fades the card as it moves.
        /// </summary>
        public static readonly BindableProperty FadeOutOnSwipingProperty = BindableProperty.Create(nameof(FadeOutOnSwiping), typeof(bool),
            typeof(SfCardView), true);

        private readonly StackLayout baseLayout;
        private readonly ContentView contentLayout;
        private readonly BoxView indicatorView;
        private DismissingEventArgs dismissingEventArgs;

        private DismissedEventArgs dismissedEventArgs;

        private double parentWidth;

        private bool canUpdateIsDismissedInternally;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="SfCardView"/> class.
        /// </summary>
        public SfCardView()
        {
            // The stack always holds exactly two children, the indicator and the content host, and
            // their order decides which side the strip appears on.
            baseLayout = new StackLayout();
            indicatorView = new BoxView();
            contentLayout = new ContentView();
            // Zero spacing keeps the strip flush against the content.
            baseLayout.Spacing = 0;
            baseLayout.Orientation = StackOrientation.Horizontal;
            contentLayout.VerticalOptions = LayoutOptions.FillAndExpand;
            contentLayout.HorizontalOptions = LayoutOptions.FillAndExpand;
            // The strip fills but does not expand, so it keeps its thickness beside the content.
            indicatorView.VerticalOptions = LayoutOptions.Fill;
            indicatorView.HorizontalOptions = LayoutOptions.Fill;
            indicatorView.WidthRequest = this.IndicatorThickness;
            // Set directly rather than through IndicatorColor, so the bindable value and the strip
            // colour can differ until IndicatorColor changes.
            indicatorView.BackgroundColor = Color.Blue;
            baseLayout.Children.Add(indicatorView);
            baseLayout.Children.Add(contentLayout);
            // Writes the base Content, not the shadowing Content property, so user content never
            // replaces the layout stack.
            base.Content = baseLayout;
            this.HighlightedBorderWidth = 0d;
            // Assigning through the bindable properties runs their change handlers, which push
            // these values to the base border.
            this.CornerRadius = new Thickness(1);
            this.BackgroundColor = Color.White;
            // Border width and colour keep the defaults, whose handlers never run, so they are passed on here.
            base.BorderWidth = SfCardViewThemehelper.GetBorderWidth();
            base.BorderColor = SfCardViewThemehelper.GetBorderColor();
            AddSwipeGesture();
        }

        #endregion

        #region Events

        /// <summary>
        /// Occurs when card view is about to dismiss.
        /// </summary>
        public event EventHandler<DismissingEventArgs> Dismissing;

        /// <summary>
        /// Occurs when card view is dismissed.
        /// </summary>
        public event EventHandler<DismissedEventArgs> Dismissed;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the content of the CardView which can draw within the card view.
        /// </summary>
        /// <value>
        /// It takes <see cref="Xamarin.Forms.View"/> as an input.
        /// </value>
        /// <example>
        /// # [XAML](#tab/tabid-34)
        /// <code><![CDATA[
        /// <cardLayout:SfCardView Content="{View}"/>
        /// <code><![CDATA[
        /// ]]>
        /// </code></example>
        public View Content
        {
            set
            {
                SetValue(ContentProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the background color of the card. Bind the value from <see cref="Xamarin.Forms.Color"/> type.
        /// </summary>
        /// <value>
        /// It takes <see cref="Xamarin.Forms.Color"/> as an input. The default value is <see cref="Color.Transparent"/>.
        /// </value>
        /// <example>
        /// # [XAML](#tab/tabid-1)
        /// <code><![CDATA[
        /// <cardLayout:SfCardView BackgroundColor="Green"/>
        /// <code><![CDATA[
        /// ]]>
        /// </code></example>
        public new Color BackgroundColor
        {
            set
            {
                SetValue(BackgroundColorProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the border width of the card. Bind the value from the double type.
        /// </summary>
        /// <value>
        /// It takes double value as an input. The default value is 1.
        /// </value>
        /// <example>
        /// # [XAML](#tab/tabid-2)
        /// <code><![CDATA[
        /// <cardLayout:SfCardView BorderWidth="2"/>
        /// <code><![CDATA[
        /// ]]>
        /// </code></example>
        public new double BorderWidth
        {
            set
            {
                SetValue(BorderWidthProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the border color of the card. Bind the value from <see cref="Xamarin.Forms.Color"/> type.
        /// </summary>
        /// <value>
        /// It takes <see cref="Xamarin.Forms.Color"/> as an input. The default value is <see cref="Color.Black"/>.
        /// </value>
        /// <example>
        /// # [XAML](#tab/tabid-11)
        /// <code><![CDATA[
        /// <cardLayout:SfCardView BorderColor="Green" BorderWidth="1" />
        /// <code><![CDATA[
        /// ]]>
        /// </code></example>
        public new Color BorderColor
        {
            set
            {
                SetValue(BorderColorProperty, value);
            }
        }

        /// <summary>
        ///  Gets or sets the shadow is enable/disable to the card.
        /// </summary>
        /// <value>
        /// It takes <see cref="bool"/> value as an input. The default value is false.
        /// </value>
        /// <example>
        /// # [XAML](#tab/tabid-12)
        /// <code><![CDATA[
        /// <cardLayout:SfCardView HasShadow="True" />
        /// <code><![CDATA[
        /// ]]>
        /// </code></example>
        public bool HasShadow
        {
            set
            {
                SetValue(HasShadowProperty, value);
            }
        }

        /// <summary>
        ///  Gets or sets the swipe to dismiss that the card. It indicates the card is dismissed or not.
        /// </summary>
        /// <value>
        /// It takes <see cref="bool"/> value as an input. The default value is false.
        /// </value>
        /// <remarks>
        /// <code><![CDATA[
        /// cardView.IsDismissed = true;
        /// ]]>
        /// </code>
        /// </remarks>
        public bool IsDismissed
        {
            get
            {
                return (bool)GetValue(IsDismissedProperty);
            }

            set
            {
                SetValue(IsDismissedProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the shadow color of the card. Bind the value from <see cref="Xamarin.Forms.Color"/> type.
        /// </summary>
        /// <value>
        /// It takes <see cref="Xamarin.Forms.Color"/> as an input. The default value is <see cref="Color.Accent"/>.
        /// </value>
        /// <example>
        /// # [XAML](#tab/tabid-13)
        /// <code><![CDATA[
        /// <cardLayout:SfCardView ShadowColor="Green" HasShadow="True" />
        /// <code><![CDATA[
        /// ]]>
        /// </code></example>
        public Color ShadowColor
        {
            set
            {
                SetValue(ShadowColorProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the corner radius to the card to support the rounded corner option of the card.
        /// </summary>
        /// <value>
        /// It takes thickness value as an input. The default value is 1.
        /// </value>
        /// <example>
        /// # [XAML](#tab/tabid-14)
        /// <code><![CDATA[
        /// <cardLayout:SfCardView CornerRadius="10" BorderWidth="2" />
        /// <code><![CDATA[
        /// ]]>
        /// </code></example>
        public Thickness CornerRadius
        {
            set
            {
                SetValue(CornerRadiusProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the indicator color for the card. Bind the value from <see cref="Xamarin.Forms.Color"/> type.
        /// </summary>
        /// <value>
        /// It takes <see cref="Xamarin.Forms.Color"/> as an input. The default value is <see cref="Color.Blue"/>.
        /// </value>
        /// <example>
        /// # [XAML](#tab/tabid-4)
        /// <code><![CDATA[
        /// <cardLayout:SfCardView IndicatorColor="Green" IndicatorPosition="Left" IndicatorThickness="5" />
        /// <code><![CDATA[
        /// ]]>
        /// </code></example>
        public Color IndicatorColor
        {
            set
            {
                SetValue(IndicatorColorProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the indicator thickness for the card.
        /// </summary>
        /// <value>
        /// It takes double value as an input. The default value is 5.
        /// </value>
        /// <example>
        /// # [XAML](#tab/tabid-5)
        /// <code><![CDATA[
        /// <cardLayout:SfCardView IndicatorColor="Green" IndicatorPosition="Left" IndicatorThickness="5" />
        /// <code><![CDATA[
        /// ]]>
        /// </code></example>
        public double IndicatorThickness
        {
            get
            {
                return (double)GetValue(IndicatorThicknessProperty);
            }

            set
            {
                SetValue(IndicatorThicknessProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the indicator position for the card.
        /// </summary>
        /// <value>
        /// It takes <see cref="IndicatorPosition"/> as an input. The default value is <see cref="IndicatorPosition.Left"/>.
        /// </value>
        /// <example>
        /// # [XAML](#tab/tabid-6)
        /// <code><![CDATA[
        /// <cardLayout:SfCardView IndicatorColor="Green" IndicatorPosition="Left" IndicatorThickness="5" />
        /// <code><![CDATA[
        /// ]]>
        /// </code></example>
        public IndicatorPosition IndicatorPosition
        {
            get
            {
                return (IndicatorPosition)GetValue(IndicatorPositionProperty);
            }

            set
            {
                SetValue(IndicatorPositionProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the swipe to dismiss for the card.
        /// </summary>
        /// <value>
        /// It takes <see cref="bool"/> value as an input. The default value is false.
        /// </value>
        /// <example>
        /// # [XAML](#tab/tabid-15)
        /// <code><![CDATA[
        /// <cardLayout:SfCardView SwipeToDismiss="True" />
        /// <code><![CDATA[
        /// ]]>
        /// </code></example>
        public bool SwipeToDismiss
        {
            get
            {
                return (bool)GetValue(SwipeToDismissProperty);
            }

            set
            {
                SetValue(SwipeToDismissProperty, value);
            }
        }

        /// <summary>
        /// Gets or sets the opacity for the card view when it is dismissed.
        /// </summary>
        /// <value> It takes <see cref="bool"/> value. The default value is <c>true</c>.</value>
        /// <example>
        /// # [XAML](#tab/tabid-16)
        /// <code><![CDATA[
        /// <cardLayout:SfCardView FadeOutOnSwiping="True" />
        /// <code><![CDATA[
        /// ]]>
        /// </code></example>
        public bool FadeOutOnSwiping
        {
            get
            {
                return (bool)GetValue(FadeOutOnSwipingProperty);
            }

            set
            {
                SetValue(FadeOutOnSwipingProperty, value);
            }
        }

        /// <summary>
        /// Separate from the private event-argument fields used by the IsDismissed handler.
        /// </summary>
        internal DismissingEventArgs DismissingEventArgs { get; set; }

        internal DismissedEventArgs DismissedEventArgs { get; set; }

        /// <summary>
        /// Set when the card belongs to a card layout; when null, dismissing only hides this card.
        /// </summary>
        internal SfCardLayout CardLayout { get; set; }

        internal double PrevTranslationX { get; set; }

        internal double CurrentTranslationX { get; set; }

        internal double PrevScale { get; set; }

        internal double CurrentScale { get; set; }

        internal double PrevOpacity { get; set; }

        internal double CurrentOpacity { get; set; }

        internal bool IsAddedInLayout { get; set; }

        /// <summary>
        /// Set when a swipe passes the dismiss distance; cleared when the card is reset.
        /// </summary>
        internal bool IsSwiped { get; set; } = false;

        #endregion

        #region Override methods

        /// <summary>
        /// Change the size of the canvas.
        /// </summary>
        /// <param name="width">
        /// Changing the width of control.
        /// </param>
        /// <param name="height">
        /// Changing the height of control.
        /// </param>
        protected override void OnSizeAllocated(double width, double height)
        {
            // Zero or negative sizes are not passed to the base, so the border never lays out
            // against an empty area.
            if (width > 0 && height > 0)
            {
                base.OnSizeAllocated(width, height);
            }
        }

        #endregion

        #region Property changed methods

        private static void OnIndicatorColorChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var sfCardView = bindable as SfCardView;
            if (sfCardView != null)
            {
                sfCardView.OnIndicatorColorChanged(oldValue, newValue);
            }
        }

        private static void OnIndicatorThicknessChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var sfCardView = bindable as SfCardView;
            if (sfCardView != null)
            {
                sfCardView.OnIndicatorThicknessChanged(oldValue, newValue);
            }
        }

        private static void OnIndicatorPositionChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var sfCardView = bindable as SfCardView;
            if (sfCardView != null)
            {
                sfCardView.OnIndicatorPositionChanged(oldValue, newValue);
            }
        }

        private static void OnContentChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var sfCardView = bindable as SfCardView;
            if (sfCardView != null)
            {
                sfCardView.OnContentChanged(oldValue, newValue);
            }
        }

        private static void OnBackgroundColorPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var sfCardView = bindable as SfCardView;
            if (sfCardView != null)
            {
                sfCardView.OnBackgroundColorPropertyChanged(oldValue, newValue);
            }
        }

        private void OnBackgroundColorPropertyChanged(object oldValue, object newValue)
        {
            base.BackgroundColor = (Color)newValue;
        }

        private static void OnBorderWidthPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var sfCardView = bindable as SfCardView;
            if (sfCardView != null)
            {
                sfCardView.OnBorderWidthPropertyChanged(oldValue, newValue);
            }
        }

        private static void OnBorderColorPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var sfCardView = bindable as SfCardView;
            if (sfCardView != null)
            {
                sfCardView.OnBorderColorPropertyChanged(oldValue, newValue);
            }
        }

        private static void OnHasShadowPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var sfCardView = bindable as SfCardView;
            if (sfCardView != null)
            {
                sfCardView.OnHasShadowPropertyChanged(oldValue, newValue);
            }
        }

        private static void OnShadowColorPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var sfCardView = bindable as SfCardView;
            if (sfCardView != null)
            {
                sfCardView.OnShadowColorPropertyChanged(oldValue, newValue);
            }
        }

        private static void OnCornerRadiusPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var sfCardView = bindable as SfCardView;
            if (sfCardView != null)
            {
                sfCardView.OnCornerRadiusPropertyChanged(oldValue, newValue);
            }
        }

        private static void OnIsDismissedPropertyChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var sfCardView = bindable as SfCardView;
            if (sfCardView != null)
            {
                sfCardView.OnIsDismissedPropertyChanged(oldValue, newValue);
            }
        }

        #endregion

        #region Event Invoking

        /// <summary>
        /// A null argument raises nothing, even when handlers are attached.
        /// </summary>
        private void InvokeDismissingEvent(DismissingEventArgs eventArgs = null)
        {
            if (eventArgs != null)
            {
                if (Dismissing != null)
                {
                    Dismissing(this, eventArgs);
                }
            }
        }

        private void InvokeDismissedEvent(DismissedEventArgs eventArgs = null)
        {
            if (eventArgs != null)
            {
                if (Dismissed != null)
                {
                    Dismissed(this, eventArgs);
                }
            }
        }

        #endregion

        #region PropertyChange

        private void OnIndicatorColorChanged(object oldValue, object newValue)
        {
            indicatorView.BackgroundColor = (Color)newValue;
        }

        private void OnIndicatorThicknessChanged(object oldValue, object newValue)
        {
            var thickness = (double)newValue;
            // Only the dimension that matches the current position is updated; the other is left
            // as it is.
            if (this.IndicatorPosition == IndicatorPosition.Left || this.IndicatorPosition == IndicatorPosition.Right)
            {
                indicatorView.WidthRequest = thickness;
            }
            else
            {
                indicatorView.HeightRequest = thickness;
            }
        }

        private void OnIndicatorPositionChanged(object oldValue, object newValue)
        {
            var indicatorPosition = (IndicatorPosition)newValue;
            switch (indicatorPosition)
            {
                case IndicatorPosition.Left:
                    baseLayout.Orientation = StackOrientation.Horizontal;
                    indicatorView.IsVisible = true;
                    // A set HeightRequest shows the strip was last horizontal; it is cleared so
                    // the strip fills the full height, and the width takes the thickness. If it is
                    // already -1 (unset) the width is left unchanged.
                    if (indicatorView.HeightRequest != -1)
                    {
                        indicatorView.HeightRequest = -1;
                        indicatorView.WidthRequest = this.IndicatorThickness;
                    }

                    break;
                case IndicatorPosition.Top:
                    baseLayout.Orientation = StackOrientation.Vertical;
                    indicatorView.IsVisible = true;
                    // Mirror of the Left case: a set WidthRequest is cleared so the strip spans
                    // the width, and the height takes the thickness.
                    if (indicatorView.WidthRequest != -1)
                    {
                        indicatorView.WidthRequest = -1;
                        indicatorView.HeightRequest = this.IndicatorThickness;
                    }

                    break;
                case IndicatorPosition.Right:
                    baseLayout.Orientation = StackOrientation.Horizontal;
                    indicatorView.IsVisible = true;
                    if (indicatorView.HeightRequest != -1)
                    {
                        indicatorView.HeightRequest = -1;
                        indicatorView.WidthRequest = this.IndicatorThickness;
                    }

                    break;
                case IndicatorPosition.Bottom:
                    baseLayout.Orientation = StackOrientation.Vertical;
                    indicatorView.IsVisible = true;
                    if (indicatorView.WidthRequest != -1)
                    {
                        indicatorView.WidthRequest = -1;
                        indicatorView.HeightRequest = this.IndicatorThickness;
                    }

                    break;
            }

            UpdateChildOrder();
        }

        private void OnContentChanged(object oldValue, object newValue)
        {
            contentLayout.Content = (View)newValue;
        }

        private void OnBorderWidthPropertyChanged(object oldValue, object newValue)
        {
            base.BorderWidth = (double)newValue;
        }

        private void OnBorderColorPropertyChanged(object oldValue, object newValue)
        {
            base.BorderColor = (Color)newValue;
        }

        private void OnHasShadowPropertyChanged(object oldValue, object newValue)
        {
            base.HasShadow = (bool)newValue;
        }

        private void OnShadowColorPropertyChanged(object oldValue, object newValue)
        {
            base.ShadowColor = (Color)newValue;
        }

        private void OnCornerRadiusPropertyChanged(object oldValue, object newValue)
        {
            base.CornerRadius = (Thickness)newValue;
        }

        private void OnIsDismissedPropertyChanged(object oldValue, object newValue)
        {
            // Only true is acted on; false and null return without effect.
            if (newValue != null)
            {
                if ((bool)newValue)
                {
                    // A card that is already hidden raises no second Dismissed event.
                    if (!this.IsVisible)
                    {
                        return;
                    }

                    // Dismissed is raised before the card is removed or hidden, so handlers can
                    // set Cancel. The direction is the swipe's for a swiped card, otherwise the
                    // default, Left.
                    dismissedEventArgs = new DismissedEventArgs();
                    dismissedEventArgs.Direction = IsSwiped ? dismissingEventArgs.Direction : DismissDirection.Left;
                    InvokeDismissedEvent(dismissedEventArgs);
                    if (CardLayout != null)
                    {
                        // Acts on this card, wherever it stands in the layout. A cancelled
                        // dismissal resets it to its position with 0 passed as the argument
                        // instead of removing it.
                        if (dismissedEventArgs.Cancel)
                        {
                            ResetCardToActualPosition(0);
                        }
                        else
                        {
                            CardLayout.baseLayout.Children.Remove(this);
                        }
                    }
                    else
                    {
                        // Without a layout the card is only hidden, not detached from its parent.
                        this.IsVisible = false;
                    }
                }
            }
        }

        #endregion

        #region Private methods

        private void UpdateChildOrder()
        {
            // Children are cleared and re-added in the order that the current position needs: the
            // strip first for Left and Top, last for Right and Bottom. This runs on a position
            // change, not when content arrives, so content can be set before or after it.
            baseLayout.Children.Clear();
            switch (this.IndicatorPosition)
            {
                case IndicatorPosition.Left:
                    baseLayout.Children.Add(indicatorView);
                    baseLayout.Children.Add(contentLayout);

                    break;
                case IndicatorPosition.Top:
                    baseLayout.Children.Add(indicatorView);
                    baseLayout.Children.Add(contentLayout);
                    break;
                case IndicatorPosition.Right:
                    baseLayout.Children.Add(contentLayout);
                    baseLayout.Children.Add(indicatorView);
                    break;
                case IndicatorPosition.Bottom:
                    baseLayout.Children.Add(contentLayout);
                    baseLayout.Children.Add(indicatorView);
                    break;
            }
        }
    }

    #endregion
}
