/*
 * RibbonCombo wraps a native combo object and turns its property-change notifications into the
 * DropDownOpened, DropDownClosed and CurrentChanged events declared on RibbonList.
 */
using System;

namespace Seltevel.Windows
{
	public class RibbonCombo : RibbonList
	{
		private protected RibbonCombo(IntPtr unmanagedPointer, bool autoDelete) :
			 base(unmanagedPointer, autoDelete)
		{
		}


		internal unsafe AcRibbonCombo* GetImpObj()
		{
			return (AcRibbonCombo*)UnmanagedObject.ToPointer();
		}

		internal unsafe void NotifyPropertyChangedBool(AcRibbonUtils.RibbonBoolPropertyHandle* e)
		{
			// Only the drop-down-open flag is handled: true raises DropDownOpened, false raises
			// DropDownClosed, and other boolean ids raise nothing.
			if (BaseImpl.ribcomboProp_getId(e) == AcRibbonUtils.RibbonProperty.combo_iDropDownOpen)
			{
				if (BaseImpl.ribcomboProp_getValue(e))
				{
					RaiseDropDownOpened(this, new EventArgs());
				}
				else
				{
					RaiseDropDownClosed(this, new EventArgs());
				}
			}
		}

		internal unsafe void NotifyPropertyChangedInt(AcRibbonUtils.RibbonIntPropertyHandle* e)
		{
			// Only a change of the current-item index raises CurrentChanged.
			if (BaseImpl.ribcomboProp_getId(e) == AcRibbonUtils.RibbonProperty.combo_iCurrent)
			{
				RaiseCurrentChanged(this, new EventArgs());
			}
		}


	}
}
