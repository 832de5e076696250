namespace WebProcessor
{
    /// <summary>
    /// Utils.CreateHandler picks one by address name; OnPost also gets the parsed body.
    /// </summary>
    interface IHandler
    {
        void OnGet(OutputHelper p, Queries query);
        void OnPost(OutputHelper p, Queries query, Queries postData);
    }
}
