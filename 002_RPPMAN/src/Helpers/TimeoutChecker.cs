using System.Windows.Forms;


namespace RPPMAN.Helpers
{
}
