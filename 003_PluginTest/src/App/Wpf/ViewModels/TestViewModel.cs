/*
 * Exposes the model's terminal name to the view; it is read from the model on every get.
 */
using Awesome.Iiko.ViewSession.Base;
using Plugin.Test.App.Models;

namespace Plugin.Test.App.Wpf.ViewModels
{
    public class TestViewModel : BaseViewModel
    {
        private readonly TestModel _model;

        public TestViewModel(TestModel model)
        {
            _model = model;
        }

        public string TerminalName => _model.TerminalName;
    }
}
