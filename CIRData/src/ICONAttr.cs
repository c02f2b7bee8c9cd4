/*
 * Holds an icon's name, flag and WPF Image. Dispose clears the image source and drops it.
 */
using System;
using System.Windows.Controls;

namespace CIRData
{
    public class ICONAttr : IDisposable
    {
        public String iconname;
        public EICONFlag iconflag;
        public Image image;

        public void Dispose()
        {            
            image.Source = null;
            image = null;
        }
    }
}
