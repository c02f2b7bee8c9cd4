using System;

namespace WELVEMEX
{
    /// <summary>
    /// WELVEMEX's own command contract (not WPF's ICommand): menus and tool buttons set the Owner
    /// and call Run; CanExecute enables them.
    /// </summary>
    public interface ICommand
    {
        object Owner { get; set; }

        bool CanExecute { get; }

        void Run();

        event EventHandler OwnerChanged;
    }
}
