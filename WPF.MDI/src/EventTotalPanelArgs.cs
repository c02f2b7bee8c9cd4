/*
 * Carries the job state chosen in the total panel to Click listeners.
 */
using System;
using CIRData;
namespace WPF.MDI
{
	public class EventTotalPanelArgs : EventArgs
	{
		public EMoniJobStateType MMoniJobStateType
		{
			get;
			set;
		}
	}
}
