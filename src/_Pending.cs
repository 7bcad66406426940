using System.Windows.Forms;
namespace Balloon_Finder
{
	public class FrmFlightStats : Form { }
	public class frmDebug : Form { }
	public class frmVisualizeWinds : Form { }
	public class frmAdHocPredict : Form { public string ShowPredictForm() { return ""; } }
	public class frmPredictionStats : Form { public frmPredictionStats(string id) { } }
	public class frmPredictions : Form { }
}
