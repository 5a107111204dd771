using System.Drawing.Printing;

using RPPMAN.Models;
using RPPMAN.Print;

namespace RPPMAN
{
}
