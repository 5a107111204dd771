/*
 * Creates V3SIDSUB, with one row per code of up to 7 characters holding an ingredient, a handbook
 * text and several longtext sections. AddPatcodToV3SIDSUB later widens its key to (code, patcod),
 * and Down drops the table.
 */
namespace RPPMAN
{
    class CreateV3SIDSUB : OldMigration
    {
        internal override void Up()
        {
            Execute(@"
                CREATE TABLE V3SIDSUB (
                    code varchar(7) PRIMARY KEY,
                    ingredient varchar(100),
                    handbook varchar(255),
                    effect longtext,
                    sse longtext,
                    sideeffect longtext,
                    interaction longtext,
                    instruction longtext                    
                )
            ");
        }

        internal override void Down()
        {
            Execute("DROP TABLE V3SIDSUB");
        }
    }
}
