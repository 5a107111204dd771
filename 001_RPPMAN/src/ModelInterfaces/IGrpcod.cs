/*
 * Exposes an insurance-category value and a method that returns an integer code.
 */
using RPPMAN.ModelInterfaces.GrpcodEnums;

namespace RPPMAN.ModelInterfaces
{
    public interface IGrpcod : IUseDefaultTypeConverter
    {
        保険区分Types 保険区分 { get; }

        int GetPapCode();
    }
}
