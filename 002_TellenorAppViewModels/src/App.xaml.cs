namespace Tellenor.App
{
    public partial class App
    {
        public const string AppName = "Tellenor";
    }
}
