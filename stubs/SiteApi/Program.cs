// Stands in for the hospital site's JSON API: `dotnet run --project stubs/SiteApi -- --urls http://127.0.0.1:5080`.
SiteApi.Server.Build(args).Run();
