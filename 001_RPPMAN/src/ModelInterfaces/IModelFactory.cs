/*
 * Creates an empty instance of each model kind, from medicines and comments up to prescriptions
 * and receptions, with no arguments.
 */
namespace RPPMAN.ModelInterfaces
{
    public interface IModelFactory : IUseDefaultTypeConverter
    {
        I医薬品 Create医薬品();

        I摘要 Create摘要();

        Iコメント Createコメント();

        I保険者 Create保険者();

        I公費 Create公費();

        I調剤 Create調剤();

        I処方 Create処方();

        I医療機関 Create医療機関();

        I医師 Create医師();

        I処方せん Create処方せん();

        I受付 Create受付();
    }
}
