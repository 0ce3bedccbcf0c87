using Awesome.Iiko.ViewSession.Base;
using Resto.Front.Api;

namespace Plugin.Test.App.Models
{
    /// <summary>
    /// Holds the host terminal's name, read once from the host.
    /// </summary>
    public class TestModel : BaseModel
    {
        public TestModel(IOperationService operationService)
        {
            TerminalName = operationService.GetHostTerminal().Name;
        }

        public string TerminalName { get; }
    }
}
