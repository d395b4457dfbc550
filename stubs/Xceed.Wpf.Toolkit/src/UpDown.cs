// Stand-in for Xceed.Wpf.Toolkit (not served by any registry here): the numeric up-down boxes the topography windows use.
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.xceed.com/wpf/xaml/toolkit", "Xceed.Wpf.Toolkit")]
[assembly: XmlnsDefinition("http://schemas.xceed.com/wpf/xaml/toolkit", "Xceed.Wpf.Toolkit.Primitives")]

namespace Xceed.Wpf.Toolkit.Primitives
{
    /// <summary>A text box holding a number kept between Minimum and Maximum; the arrow keys step it by one.</summary>
    public abstract class UpDownBase<T> : TextBox where T : struct, IComparable<T>
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(
            "Value", typeof(T?), typeof(UpDownBase<T>), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnValueChanged));

        public static readonly RoutedEvent ValueChangedEvent = EventManager.RegisterRoutedEvent(
            "ValueChanged", RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<object>), typeof(UpDownBase<T>));

        public T? Value { get => (T?)GetValue(ValueProperty); set => SetValue(ValueProperty, Clamp(value)); }
        /// <summary>
        /// Minimum and Maximum are plain properties in this stub, so XAML can set them but cannot
        /// bind them, unlike Xceed, where they are dependency properties.
        /// </summary>
        public T? Minimum { get; set; }
        public T? Maximum { get; set; }

        public event RoutedPropertyChangedEventHandler<object> ValueChanged
        {
            add => AddHandler(ValueChangedEvent, value);
            remove => RemoveHandler(ValueChangedEvent, value);
        }

        protected abstract bool TryParse(string text, out T value);
        /// <summary>
        /// The arrow keys always step by exactly one in this stub, whereas Xceed's numeric boxes
        /// step by their Increment property.
        /// </summary>
        protected abstract T Step(T value, int by);

        private T? Clamp(T? value)
        {
            if (value == null) return null;
            if (Minimum != null && value.Value.CompareTo(Minimum.Value) < 0) return Minimum;
            if (Maximum != null && value.Value.CompareTo(Maximum.Value) > 0) return Maximum;
            return value;
        }

        private static void OnValueChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var box = (UpDownBase<T>)d;
            string text = e.NewValue == null ? "" : Convert.ToString(e.NewValue, CultureInfo.CurrentCulture);
            if (box.Text != text && !(box.TryParse(box.Text, out T shown) && Equals((T?)shown, e.NewValue))) box.Text = text;
            box.RaiseEvent(new RoutedPropertyChangedEventArgs<object>(e.OldValue, e.NewValue, ValueChangedEvent));
        }

        protected override void OnTextChanged(TextChangedEventArgs e)
        {
            base.OnTextChanged(e);
            if (TryParse(Text, out T value)) Value = value;
            else if (Text.Length == 0) Value = null;
        }

        protected override void OnPreviewKeyDown(System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Up || e.Key == System.Windows.Input.Key.Down)
            {
                Value = Step(Value ?? default, e.Key == System.Windows.Input.Key.Up ? 1 : -1);
                e.Handled = true;
            }
            base.OnPreviewKeyDown(e);
        }
    }
}

namespace Xceed.Wpf.Toolkit
{
    public class DoubleUpDown : Primitives.UpDownBase<double>
    {
        protected override bool TryParse(string text, out double value) => double.TryParse(text, NumberStyles.Float, CultureInfo.CurrentCulture, out value);
        protected override double Step(double value, int by) => value + by;
    }

    public class IntegerUpDown : Primitives.UpDownBase<int>
    {
        protected override bool TryParse(string text, out int value) => int.TryParse(text, NumberStyles.Integer, CultureInfo.CurrentCulture, out value);
        protected override int Step(int value, int by) => value + by;
    }
}
