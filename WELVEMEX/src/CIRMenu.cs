/*
 * A menu bar whose background is a vertical three-stop gradient built at construction from a
 * single base color.
 */
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows;
using CIRPub;

namespace WELVEMEX
{
    public class CIRMenu:Menu
    {
        private LinearGradientBrush CreateGradientBrush(Color color)
        {

            GradientStopCollection collection = new GradientStopCollection();
            // The two stops at 0.3 and 1 use colors from PubBase.base_ChangeColor on the base
            // color, with the base color itself at 0.94.
            Color color1 = PubBase.base_ChangeColor(color, 0.6);
            GradientStop stop = new GradientStop(color1, 0.3);
            collection.Add(stop);
            stop = new GradientStop(color, 0.94);
            collection.Add(stop);
            Color color2 = PubBase.base_ChangeColor(color, 0.9);
            stop = new GradientStop(color2, 1);
            collection.Add(stop);

            return new LinearGradientBrush(collection, new Point(0, 0), new Point(0, 1));
        }
        public CIRMenu()
        {
            // Starting from Colors.Black keeps alpha at 255 while R, G and B become (180,191,209).
            Color subcolor = Colors.Black;
            subcolor.R = 180;
            subcolor.G = 191;
            subcolor.B = 209;
            this.Background = CreateGradientBrush(subcolor);
        }
    }
}
