/*
 * Up adds patcod with -1 in existing rows and widens the primary key from code to (code, patcod),
 * looking the current key up by name so it can be dropped.
 */
namespace RPPMAN
{
    class AddPatcodToV3SIDSUB : OldMigration
    {
        internal override void Up()
        {
            Execute("ALTER TABLE V3SIDSUB ADD COLUMN patcod integer NOT NULL DEFAULT -1");
            Execute("UPDATE V3SIDSUB SET patcod = -1 WHERE patcod IS NULL");

            string PKey = GetPrimaryKeyName("V3SIDSUB");
            Execute("ALTER TABLE V3SIDSUB DROP CONSTRAINT " + PKey);
            Execute("ALTER TABLE V3SIDSUB ADD PRIMARY KEY (code, patcod)");
        }

        internal override void Down()
        {
            // Once only patcod -1 rows remain, code alone is unique again, since (code, patcod)
            // was unique, so the key on (code) can be added.
            Execute("DELETE FROM V3SIDSUB WHERE patcod <> -1");

            string PKey = GetPrimaryKeyName("V3SIDSUB");
            Execute("ALTER TABLE V3SIDSUB DROP CONSTRAINT " + PKey);
            Execute("ALTER TABLE V3SIDSUB DROP COLUMN patcod");
            Execute("ALTER TABLE V3SIDSUB ADD PRIMARY KEY (code)");
        }
    }
}
