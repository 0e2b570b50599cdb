using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace MelneRen
{
    public delegate void Click_delegate(object sender, System.EventArgs e);

    /// <summary>
    /// Kachel der Bildvorschau: ein Grid mit dem Bild und dem Dateinamen darunter. Bild und Text
    /// tragen den Dateipfad im Tag; ein Klick auf eines von beiden ruft ClickDelegate mit diesem
    /// Element als sender auf.
    /// </summary>
    public class PicturePreviewIcon : Grid
    {
        public event Click_delegate ClickDelegate;

        public PicturePreviewIcon(string csDatei)
        {
            Width = 140;
            Height = 160;
            Margin = new Thickness(5);
            Background = new SolidColorBrush(Color.FromRgb(255, 255, 255));
            RowDefinitions.Add(new RowDefinition());
            RowDefinitions.Add(new RowDefinition() { Height = GridLength.Auto });

            Image pic = new Image() { Tag = csDatei, Stretch = Stretch.Uniform, Margin = new Thickness(5) };
            try
            {
                BitmapImage bmp = new BitmapImage();
                bmp.BeginInit();
                bmp.CacheOption = BitmapCacheOption.OnLoad;
                bmp.DecodePixelWidth = 130;
                bmp.UriSource = new Uri(csDatei);
                bmp.EndInit();
                pic.Source = bmp;
            }
            catch
            {
                // keine lesbare Bilddatei: die Kachel zeigt nur den Namen
            }

            TextBlock txt = new TextBlock() { Text = Path.GetFileName(csDatei), Tag = csDatei, TextTrimming = TextTrimming.CharacterEllipsis, HorizontalAlignment = HorizontalAlignment.Center };
            Grid.SetRow(txt, 1);

            pic.MouseLeftButtonDown += Element_MouseLeftButtonDown;
            txt.MouseLeftButtonDown += Element_MouseLeftButtonDown;

            Children.Add(pic);
            Children.Add(txt);
        }

        private void Element_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (ClickDelegate != null)
                ClickDelegate(sender, e);
        }
    }
}
