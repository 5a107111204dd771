using System.Windows.Forms;

using RPPMAN.ViewModels.Main;

namespace RPPMAN.Helpers
{
}
