using System;
using System.Windows;
using System.Windows.Input;

namespace WELVEMEX
{
    /// <summary>
    /// A class supporting the idea of a Command.  
    /// AbstractCommand can be used as a base class to define concrete commands
    /// </summary>
    public abstract class AbstractCommand : ICommand
    {
        #region Events
        /// <summary>
        /// An event for notification of the Owner property changing
        /// </summary>
        public event EventHandler OwnerChanged;

        #endregion

        #region Accessors and Mutators
        /// <summary>
        /// Gets or Sets the owner of this Command
        /// </summary>
        /// <value>The owner of this command.</value>
        public virtual object Owner
        {
            get
            {
                return this.owner;
            }
            set
            {
                this.owner = value;
                this.OnOwnerChanged(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Returns true or false depending on whether this command can be executed.  Override to provide a way to disable commands in a containing tool
        /// such as a menu or toolbar
        /// </summary>
        /// <value><c>true</c> if this instance can execute; otherwise, <c>false</c>.</value>
        public virtual bool CanExecute
        {
            get
            {
                return this.canExecute;
            }
        }
        #endregion

        // members
        private object owner;
        /// <summary>
        /// Always true unless a subclass overrides CanExecute; menu bindings read it to enable
        /// their items.
        /// </summary>
        private bool canExecute = true;

        #region Methods

        /// <summary>
        /// Raises the <see cref="OwnerChanged"/> event.
        /// </summary>
        /// <param name="e">The e.</param>
        protected virtual void OnOwnerChanged(EventArgs e)
        {
            if (OwnerChanged != null)
                OwnerChanged(this, e);
        }

        /// <summary>
        /// Runs this command.
        /// </summary>
        public virtual void Run()
        {
            // Run is the entry point called by buttons and menus; subclasses override DoReportWork
            // for the actual work.
            DoReportWork();
        }

        protected virtual void DoReportWork()
        {
        }
        #endregion
    }
}
