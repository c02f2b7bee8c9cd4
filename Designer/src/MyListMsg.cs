/*
 * Plain holder pairing a message string with an integer delay.
 */
using System.Windows.Controls;


namespace Designer
{
    /// <summary>
    /// 内容项Log相关
    /// </summary>
    public class MyListMsg
    {
        public string msg;
        public int delay;
    }
}
