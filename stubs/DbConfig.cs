// Stand-in for the maker's DbConfig, which is not in the sources: the database that the DbMapping
// rows read. The handlers name it beside No1Lib.Db alone, so it stands in that namespace.
namespace No1Lib.Db
{
    public static class DbConfig
    {
        public static Database Database;
    }
}
