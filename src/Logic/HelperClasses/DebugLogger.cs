/*
 * Keeps an in-memory, newest-first list of timestamped log lines that views can bind to. It can
 * save that list as a timestamped text file in the app data folder, open the newest such file, or
 * attach it to an email draft. Every change to Logs is posted to the main thread, so code on any
 * thread can log, but entries show up asynchronously rather than at the moment of the call.
 * ShareLastLogAsync calls SaveLogsAsync first, so the file it picks reflects the current list.
 */
using System.Collections.ObjectModel;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.ApplicationModel.Communication;
using Microsoft.Maui.Storage;

namespace Stoercode.Logic.HelperClasses
{
    public static class DebugLogger
    {
        public static bool IsDebuggingEnabled { get; set; } = false;

        /// <summary>
        /// Index 0 always holds the newest entry, because every writer inserts at the front.
        /// </summary>
        public static ObservableCollection<string> Logs { get; } = [];

        public static Task LogAsync(string message)
        {
            // This returns an already completed task; the entry itself is inserted later, on the
            // main thread.
            Log(message);
            return Task.CompletedTask;
        }

        public static void Log(string message)
        {
            // The entry carries only the time of day; the saved file name is where the date
            // appears.
            var timeString = DateTime.Now.ToString("HH:mm:ss");
            var entry = $"[{timeString}] {message}";

            // The change is posted to the main thread because the collection's change
            // notifications drive bound UI.
            MainThread.BeginInvokeOnMainThread(() =>
            {
                Logs.Insert(0, entry);
            });
        }

        public static void LogException(Exception ex, string context = "")
        {
            var timeString = DateTime.Now.ToString("HH:mm:ss");
            var header = $"[EXCEPTION {timeString}] {context}";
            var message = $"{ex.GetType().Name}: {ex.Message}";
            var stack = ex.StackTrace ?? "Kein StackTrace verfügbar";

            MainThread.BeginInvokeOnMainThread(() =>
            {
                // All three inserts run in one callback, so the header, message and stack stay
                // together and in reading order at the top; afterwards Logs[0] is the header and
                // Logs[2] is the stack.
                Logs.Insert(0, header);
                Logs.Insert(1, message);
                Logs.Insert(2, stack);
            });
        }

        public static async Task SaveLogsAsync()
        {
            try
            {
                var directory = FileSystem.AppDataDirectory;

                // The name includes the date and the seconds, so saves made in different seconds
                // get separate files.
                var filename = $"debuglog_{DateTime.Now:yyyyMMdd_HHmmss}.txt";
                var fullPath = Path.Combine(directory, filename);

                // The list is read on the calling thread and joined in its current order, so the
                // file lists the newest entries first. Entries still queued for the main thread
                // are not in it.
                var content = string.Join(Environment.NewLine, Logs);
                await File.WriteAllTextAsync(fullPath, content);

                // This confirmation is queued after the file has been written, so it is never part
                // of that file.
                Log("Logs gespeichert unter: " + fullPath);
            }
            catch (Exception ex)
            {
                LogException(ex, "Fehler beim Speichern der Logs");
            }
        }


        public static async Task OpenLastLogAsync()
        {
            try
            {
                var directory = new DirectoryInfo(FileSystem.AppDataDirectory);
                // The newest file is chosen by creation time among names matching the pattern that
                // SaveLogsAsync produces.
                var lastFile = directory.GetFiles("debuglog_*.txt")
                                        .OrderByDescending(f => f.CreationTime)
                                        .FirstOrDefault();

                if (lastFile != null)
                {
                    var request = new OpenFileRequest
                    {
                        File = new ReadOnlyFile(lastFile.FullName)
                    };

                    await Launcher.Default.OpenAsync(request);
                }
                else
                {
                    Log("Keine Logdatei gefunden.");
                }
            }
            catch (Exception ex)
            {
                LogException(ex, "Fehler beim Öffnen der letzten Logdatei");
            }
        }

        public static async Task ShareLastLogAsync()
        {
            try
            {
                await SaveLogsAsync();

                var directory = new DirectoryInfo(FileSystem.AppDataDirectory);
                var lastFile = directory.GetFiles("debuglog_*.txt")
                                        .OrderByDescending(f => f.CreationTime)
                                        .FirstOrDefault();

                if (lastFile != null)
                {
                    var email = new EmailMessage
                    {
                        Subject = "Debug Log",
                        Body = "Anbei der aktuelle Debug-Log.",
                        To = ["support@logs.example"]
                    };
                    // The email only opens a draft with the log attached; sending is left to the
                    // user in the mail app.
                    email.Attachments.Add(new EmailAttachment(lastFile.FullName));

                    await Microsoft.Maui.ApplicationModel.Communication.Email.Default.ComposeAsync(email);
                }
                else
                {
                    Log("Keine Logdatei gefunden zum Versenden.");
                }
            }
            catch (Exception ex)
            {
                LogException(ex, "Fehler beim Versenden der Logdatei");
            }
        }
        public static void Clear()
        {
            MainThread.BeginInvokeOnMainThread(() =>
            {
                Logs.Clear();
            });
        }
    }
}
