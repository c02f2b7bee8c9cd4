/*
 * Lets the user pick a job-state filter from seven link buttons and reports the choice through a
 * Click event carrying EventTotalPanelArgs. Every link shares one handler, which maps the sender's
 * Name to a state and passes it to OnClick; that records the state and raises the event.
 */
using CIRData;
using System;
using System.Windows;
using System.Windows.Controls;
namespace WPF.MDI
{
	public partial class UserControlMoniTotalPanel : UserControl
	{
		public EMoniJobStateType CurrPanelSelectedState
		{
			get;
			set;
		}
		public event EventHandler Click;
		public UserControlMoniTotalPanel()
		{
			this.InitializeComponent();
			this.hyperlinkTotal.Click += new EventHandler(this.hyperlink_Click);
			this.hyperlinkNorun.Click += new EventHandler(this.hyperlink_Click);
			this.hyperlinkRunning.Click += new EventHandler(this.hyperlink_Click);
			this.hyperlinkError.Click += new EventHandler(this.hyperlink_Click);
			this.hyperlinkSuccess.Click += new EventHandler(this.hyperlink_Click);
			this.hyperlinkOther.Click += new EventHandler(this.hyperlink_Click);
			this.hyperlinkFail.Click += new EventHandler(this.hyperlink_Click);
			// Norun is the starting selection before any link is clicked.
			this.CurrPanelSelectedState = EMoniJobStateType.Norun;
		}
		private void OnClick(EMoniJobStateType type)
		{
			// With no Click listener nothing happens, and CurrPanelSelectedState is not updated
			// either.
			if (this.Click != null)
			{
				EventTotalPanelArgs eventTotalPanelArgs = new EventTotalPanelArgs();
				eventTotalPanelArgs.MMoniJobStateType = type;
				// Recorded before raising, so listeners reading the property see the new choice.
				this.CurrPanelSelectedState = type;
				this.Click(this, eventTotalPanelArgs);
			}
		}
		private void hyperlink_Click(object sender, EventArgs e)
		{
			// Senders that are not link buttons, or whose Name matches none of the seven, are
			// ignored; hyperlinkTotal maps to AllState rather than a single state.
			WELVEMEX.UserControlLinkButton userControlLinkButton = sender as WELVEMEX.UserControlLinkButton;
			if (userControlLinkButton != null)
			{
				if (userControlLinkButton.Name == "hyperlinkTotal")
				{
					this.OnClick(EMoniJobStateType.AllState);
				}
				else
				{
					if (userControlLinkButton.Name == "hyperlinkNorun")
					{
						this.OnClick(EMoniJobStateType.Norun);
					}
					else
					{
						if (userControlLinkButton.Name == "hyperlinkRunning")
						{
							this.OnClick(EMoniJobStateType.Running);
						}
						else
						{
							if (userControlLinkButton.Name == "hyperlinkError")
							{
								this.OnClick(EMoniJobStateType.Error);
							}
							else
							{
								if (userControlLinkButton.Name == "hyperlinkSuccess")
								{
									this.OnClick(EMoniJobStateType.Success);
								}
								else
								{
									if (userControlLinkButton.Name == "hyperlinkOther")
									{
										this.OnClick(EMoniJobStateType.Other);
									}
									else
									{
										if (userControlLinkButton.Name == "hyperlinkFail")
										{
											this.OnClick(EMoniJobStateType.Fail);
										}
									}
								}
							}
						}
					}
				}
			}
		}
	}
}
