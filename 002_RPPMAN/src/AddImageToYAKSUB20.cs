/*
 * Adds a nullable image_path text column of up to 255 characters to YAKSUB20, and Down drops it.
 */
namespace RPPMAN
{
    class AddImageToYAKSUB20: OldMigration
    {
        internal override void Up()
        {
            Execute("ALTER TABLE YAKSUB20 ADD COLUMN image_path nvarchar(255)");
        }

        internal override void Down()
        {
            Execute("ALTER TABLE YAKSUB20 DROP COLUMN image_path");
        }
    }
}
