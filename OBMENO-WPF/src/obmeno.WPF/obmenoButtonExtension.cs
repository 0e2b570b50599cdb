using System.Windows;
using System.Windows.Controls;

namespace obmeno.WPF.OBMENO_Button
{
    /// <summary>
    /// Angehängte Eigenschaft IsSelected für Buttons; ein Style kann damit einen gewählten Button
    /// anders zeichnen.
    /// </summary>
    public static class obmenoButtonExtension
    {
        public static readonly DependencyProperty IsSelectedProperty =
            DependencyProperty.RegisterAttached("IsSelected", typeof(bool), typeof(obmenoButtonExtension), new PropertyMetadata(false));

        public static bool GetIsSelected(Button Button)
        {
            return (bool)Button.GetValue(IsSelectedProperty);
        }

        public static void SetIsSelected(Button Button, bool Value)
        {
            Button.SetValue(IsSelectedProperty, Value);
        }
    }
}
