/*
 * Supplies the Find and Replace routed UI commands; each is created on first access and the same
 * instance is returned afterwards.
 */
using System;
using System.Windows.Input;

namespace Designer
{
    public static class SearchCommands
    {
        static object syncRoot = new Object();
        static RoutedUICommand find = null;
        static RoutedUICommand replace = null;

        public static RoutedUICommand Find
        {
            get
            {
                // The lock makes the null check and the creation one step, so callers on different
                // threads get the same instance.
                lock (syncRoot)
                {
                    if (find == null)
                    {

                        find =
                            new RoutedUICommand("Open Find Window", "Find", typeof(SearchCommands));
                    }
                }
                return find;
            }
        }

        public static RoutedUICommand Replace
        {
            get
            {
                lock (syncRoot)
                {
                    if (replace == null)
                    {
                        replace =
                            new RoutedUICommand("Open Replace Window", "Replace", typeof(SearchCommands));
                    }
                }
                return replace;
            }
        }
    }
}
