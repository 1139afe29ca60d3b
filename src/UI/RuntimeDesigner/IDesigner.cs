using System.Windows.Forms;

namespace Spectrum.UI.RuntimeDesigner
{
	/// <summary>
	/// Summary description for IDesigner.
	/// </summary>
	public interface IDesigner
	{
		Control DesignContainer {get;}
	}
}
