/*
 * Builds in code a 300 by 100 window whose only content is a text block bound, through
 * DataContext, to the given view model's TerminalName.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Plugin.Test.App.Wpf.ViewModels;

namespace Plugin.Test.App.Wpf.Views
{
    /// <summary>
    /// Shows the terminal name of its view model.
    /// </summary>
    public class TestView : Window
    {
        public TestView(TestViewModel viewModel)
        {
            DataContext = viewModel;
            Width = 300;
            Height = 100;

            var terminalName = new TextBlock { Margin = new Thickness(10) };
            terminalName.SetBinding(TextBlock.TextProperty, new Binding(nameof(TestViewModel.TerminalName)));
            Content = terminalName;
        }
    }
}
