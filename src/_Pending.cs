using System.Windows.Forms;
namespace Balloon_Finder
{
	public class frmPredictions : Form { }
}
