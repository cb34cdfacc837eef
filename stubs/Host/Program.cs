// Stands in for the phone: starts the app here and runs the steps given on the command line,
// printing the current page after each, e.g.
//   dotnet run --project stubs/Host -- //departmentList "tap:Кардиология"
using Bririvo.Host;
using Bririvo.Mobile.GALDEVAN;

var host = new AppHost(MauiProgram.CreateMauiApp);
await host.SettleAsync();
Console.WriteLine(host.Print());
foreach (var step in args)
{
    Console.WriteLine("$ " + step);
    try
    {
        await host.RunAsync(step);
    }
    catch (Exception e)
    {
        Console.WriteLine("! " + e.Message);
    }
    Console.WriteLine(host.Print());
}
