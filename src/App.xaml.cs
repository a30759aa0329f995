/*
 * Sends log4net output, in its simple layout, to JYJF.log beside the executable.
 */
using log4net.Appender;
using log4net.Config;
using log4net.Layout;
using System.IO;

namespace Beldevo.JYJF;

public partial class App : Application
{
    public App()
    {
        var appender = new FileAppender() { File = Path.Combine(AppContext.BaseDirectory, "JYJF.log"), Layout = new SimpleLayout() };
        // Opens the file with the options set above.
        appender.ActivateOptions();
        BasicConfigurator.Configure(appender);
    }
}
