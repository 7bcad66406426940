using System.Windows.Forms;
namespace Balloon_Finder
{
	public class frmAdHocPredict : Form { public string ShowPredictForm() { return ""; } }
	public class frmPredictions : Form { }
}
