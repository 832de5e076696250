using System.Collections.Generic;

namespace WebProcessor
{
    class MainHandler : IHandler
    {
        public void OnGet(OutputHelper p, Queries query)
        {
            // main.php takes no values; it carries the links to the report pages.
            p.writeFile("main.php", new Dictionary<string, string>());
        }

        public void OnPost(OutputHelper p, Queries query, Queries postData)
        {
        }
    }
}
