/*
 * Tests the culture-change command. The command should refuse the culture that is already the UI
 * culture and accept another one. Executing it should set both thread cultures, store the culture
 * name in the settings and raise CanExecuteChanged once. Both thread cultures are saved first and
 * restored afterwards, so later tests on the same thread run unchanged.
 */
using System;
using System.Globalization;
using System.Threading;
using System.Windows.Input;
using OBDETIA.Windows.Commands;
using Xunit;

namespace OBDETIA.Tests
{
    public class CommandTests
    {
        [Fact]
        public void CultureChangeSwitchesThreadCultureKeepsItInSettingsAndTellsListeners()
        {
            // Both cultures are kept because Execute changes the current thread for good, and the
            // finally block puts them back even when an assertion fails.
            CultureInfo before = Thread.CurrentThread.CurrentCulture, beforeUI = Thread.CurrentThread.CurrentUICulture;
            try
            {
                CultureInfo german = new CultureInfo("de-DE"), french = new CultureInfo("fr-FR");
                Thread.CurrentThread.CurrentUICulture = german;
                ICommand command = new CultureChangeCommand();
                int raised = 0;
                command.CanExecuteChanged += (sender, e) => raised++;

                // German is refused because the test has just made it the UI culture, so the
                // command is expected to compare against the culture already in use.
                Assert.False(command.CanExecute(german));
                Assert.True(command.CanExecute(french));
                command.Execute(french);

                Assert.Equal(french, Thread.CurrentThread.CurrentCulture);
                Assert.Equal(french, Thread.CurrentThread.CurrentUICulture);
                Assert.Equal("fr-FR", SellaVia.Setting.GetValue<string>("Culture", "CurrentCulture", ""));
                Assert.Equal(1, raised);
                // After the switch French is the culture in use, so it is refused just as German
                // was before.
                Assert.False(command.CanExecute(french));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = before;
                Thread.CurrentThread.CurrentUICulture = beforeUI;
            }
        }
    }
}
