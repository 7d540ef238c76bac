// Stands in for the phone that hosts the app: the console program. It starts the app on the host's UI thread, prints its
// screen as text and reads commands from stdin ("help" lists them).
using Stoercode.Host;

return ConsoleHost.Run(Stoercode.MauiProgram.CreateMauiApp, args);
