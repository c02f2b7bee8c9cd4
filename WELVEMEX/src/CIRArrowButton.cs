/*
 * A button whose templated arrow part opens an attached context menu directly below the button. It
 * mirrors the menu's open state in the IsMenuOpened dependency property so the template can react
 * to it. Assigning Menu anchors the menu and hooks its Closed event, and OnApplyTemplate wires the
 * arrow's Click. A click sets IsMenuOpened to true, and closing the menu sets it back to false.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace WELVEMEX
{
    [TemplatePart(Name = "PART_ArrowButton", Type = typeof(System.Windows.Controls.Button))]
    [TemplatePart(Name = "PART_GridArrow", Type = typeof(System.Windows.Controls.Grid))]
    public class CIRArrowButton:Button
    {
        private Button arrowButton;
        private Grid arrowGrid;
        /// <summary>
        /// Registered without metadata, so the value is false until the arrow is first clicked.
        /// </summary>
        public static readonly DependencyProperty IsMenuOpenedProperty = DependencyProperty.Register("IsMenuOpened", typeof(bool), typeof(CIRArrowButton));

        public bool IsMenuOpened
        {
            set
            {
                SetValue(IsMenuOpenedProperty, value);
            }
            get
            {
                return (bool)GetValue(IsMenuOpenedProperty);
            }
        }

        private CIRContextMenu mMenu = null;

        public CIRContextMenu Menu
        {
            get { return mMenu; }
            // Anchors the menu to this button so it opens beneath it, and hooks Closed so
            // IsMenuOpened drops back to false however the menu is dismissed.
            set { 
                mMenu = value;
                mMenu.PlacementTarget = this;
                mMenu.Placement = System.Windows.Controls.Primitives.PlacementMode.Bottom;
                mMenu.Closed += new RoutedEventHandler(mMenu_Closed);
            }
        }

        void arrowButton_Click(object sender, RoutedEventArgs e)
        {
            mMenu.IsOpen = true;
            IsMenuOpened = true;
        }

        void mMenu_Closed(object sender, RoutedEventArgs e)
        {
            IsMenuOpened = false;
        }
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            arrowGrid = this.GetTemplateChild("PART_GridArrow") as Grid;
            arrowButton = this.GetTemplateChild("PART_ArrowButton") as Button;
            // Only the arrow part opens the menu, so the template must supply a Button named
            // PART_ArrowButton.
            arrowButton.Click += new RoutedEventHandler(arrowButton_Click);
        }

        public CIRArrowButton()
        {
            // FindResource throws when the key is not in any reachable resource dictionary, so the
            // style must be loaded before a button is created.
            this.Style = this.FindResource("styleCIRArrowButton") as System.Windows.Style;
        }

        public CIRArrowButton(CIRContextMenu menu)
        {
            this.Style = this.FindResource("styleCIRArrowButton") as System.Windows.Style;
            // The style is set before the menu is attached.
            Menu = menu;
        }
    }
}
