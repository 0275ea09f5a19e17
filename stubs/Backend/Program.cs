// Stand-in for the app's backend server: a small ASP.NET Core program that keeps its data in
// memory. It serves the endpoints the app calls; start it with --urls http://127.0.0.1:5080.
namespace Backend;

public static class Program
{
    public static void Main(string[] args)
    {
        var store = new Store();
        // Places to find near the app's default position (README) and check in to.
        store.Destinations.Enqueue(new StoredDestination("Rizal Park", 14.5831, 120.9794, 1, "Roxas Boulevard", "Manila", "NCR", "1000"));
        store.Destinations.Enqueue(new StoredDestination("Intramuros", 14.5896, 120.9747, 2, "General Luna Street", "Manila", "NCR", "1002"));
        Server.Create(args, store).Run();
    }
}

public static class Server
{
    /// <summary>
    /// Builds the server with its own store; tests start it on a free loopback port.
    /// </summary>
    public static WebApplication Create(string[] args, Store store = null)
    {
        var builder = WebApplication.CreateBuilder(args);
        builder.Logging.ClearProviders();
        builder.Services.AddSingleton(store ?? new Store());
        var app = builder.Build();
        app.Use(async (context, next) =>
        {
            context.RequestServices.GetRequiredService<Store>().Requests.Enqueue($"{context.Request.Method} {context.Request.Path}{context.Request.QueryString}");
            await next();
        });
        // Each area's endpoints sit in a class named <Area>Endpoints with a static Map(app).
        foreach (var type in typeof(Server).Assembly.GetTypes().Where(t => t.Name.EndsWith("Endpoints")))
            type.GetMethod("Map")?.Invoke(null, new object[] { app });
        return app;
    }
}
