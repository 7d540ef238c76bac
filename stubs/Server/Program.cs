// Stands in for the app's backend server: console program, serves the shipped data file on the address of the
// STOERCODE_SERVER setting until killed and keeps received reports in the STOERCODE_SERVER_INBOX folder.
using Stoercode.Server;

var baseAddress = Environment.GetEnvironmentVariable("STOERCODE_SERVER") ?? "http://127.0.0.1:5080/";
var inbox = Environment.GetEnvironmentVariable("STOERCODE_SERVER_INBOX") ?? Path.Combine(Path.GetTempPath(), "stoercode-server-inbox");

using var server = new StubServer(baseAddress, StubServer.ShippedDataFile, inbox);
server.Start();
Console.WriteLine($"Server listening on {server.BaseAddress} (inbox: {server.InboxFolder})");
await Task.Delay(Timeout.Infinite);
