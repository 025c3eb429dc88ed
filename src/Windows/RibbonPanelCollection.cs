/*
 * Observable collection of panels whose Clear raises one Reset carrying the removed panels.
 */
using System.Windows;
using System.Reflection;

namespace Seltevel.Windows
{
	[DefaultMember("Item")]
	public class RibbonPanelCollection : RibbonObservableCollection<RibbonPanel>
	{
	}
}
