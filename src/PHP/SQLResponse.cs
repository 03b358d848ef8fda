namespace PHP
{
    /// <summary>
    /// The answer of a database script: whether it succeeded, and the JSON text it returned.
    /// </summary>
    public class SQLResponse
    {
        public bool Succeeded;
        public string Text;
    }
}
