// Stand-in for the passenger app's dispatch back end (REST API + SignalR hub), in memory. It is not the
// real service: it answers the routes the app calls from what it holds, and offers /control/... routes
// for what a driver or a dispatcher does (README, "The stand-in server").
using Microsoft.AspNetCore.SignalR;

namespace QuateRenPelraNex.Server;

public static class Program
{
    public static void Main(string[] args) => Build(args).Run();

    /// <summary>Starts the server on 127.0.0.1 (port 0 picks a free one; read it from the returned app's Urls).</summary>
    public static async Task<WebApplication> StartAsync(int port = 0)
    {
        var app = Build(["--urls", $"http://127.0.0.1:{port}"]);
        await app.StartAsync();
        return app;
    }

    public static WebApplication Build(string[] args)
    {
        var builder = WebApplication.CreateBuilder(args);
        if (builder.Configuration["urls"] == null) builder.WebHost.UseUrls("http://127.0.0.1:5080");
        builder.Logging.AddFilter("Microsoft.AspNetCore", LogLevel.Warning);
        builder.Services.ConfigureHttpJsonOptions(o =>
        {
            o.SerializerOptions.PropertyNamingPolicy = null;
            o.SerializerOptions.PropertyNameCaseInsensitive = true;
        });
        builder.Services.AddSignalR();
        var store = new Store();
        builder.Services.AddSingleton(store);
        var app = builder.Build();
        store.Hub = app.Services.GetRequiredService<IHubContext<RideHub>>();
        app.MapHub<RideHub>("/{hub:regex(HubV2$)}");
        app.MapGet("/info/{page}", (string page) => Results.Content($"<html><body><h1>{page}</h1><p>Page of the stand-in server.</p></body></html>", "text/html"));
        var api = new Api(app, store);
        CustomerRoutes.Map(api, store);
        OrderRoutes.Map(api, store);
        Control.Map(app, store);
        return app;
    }
}

/// <summary>Maps POST /api/{route}: reads the request DTO, answers its response DTO; a <see cref="Refused"/> becomes Success=false + Message.</summary>
sealed class Api(WebApplication app, Store s)
{
    public WebApplication App => app;

    public void Anon<TReq, TResp>(string route, Func<TReq, TResp> handle) where TResp : ResponseBase, new() =>
        app.MapPost("/api/" + route, (HttpContext ctx, TReq req) => Answer(ctx, () => handle(req)));

    public void Auth<TReq, TResp>(string route, Func<TReq, Customer, TResp> handle) where TResp : ResponseBase, new() =>
        app.MapPost("/api/" + route, (HttpContext ctx, TReq req) =>
        {
            lock (s) return s.FromToken(ctx) is { } c ? Answer(ctx, () => handle(req, c)) : Results.Unauthorized();
        });

    IResult Answer<TResp>(HttpContext ctx, Func<TResp> handle) where TResp : ResponseBase, new()
    {
        TResp response;
        lock (s)
        {
            s.Current = ctx;
            try { response = handle(); }
            catch (Refused e) { response = new TResp { Message = e.Message }; }
        }
        response.Success |= response.Message == null;
        return Results.Ok(response);
    }
}

sealed class RideHub(Store s) : Hub
{
    Customer Caller()
    {
        var http = Context.GetHttpContext();
        return s.FromToken(http) ?? s.Customers.FirstOrDefault(c => !c.Deleted && c.Id.ToString() == http?.Request.Headers["CustomerId"].ToString());
    }

    public override async Task OnConnectedAsync()
    {
        Customer c;
        lock (s) c = Caller();
        if (c != null) await Groups.AddToGroupAsync(Context.ConnectionId, "c" + c.Id);
        await base.OnConnectedAsync();
    }

    public void SendTextMessageToDriver(long driverId, long rideId, string message)
    {
        lock (s)
        {
            var caller = Caller();
            var ride = s.Rides.FirstOrDefault(r => r.Id == rideId && r.Customer == caller);
            if (ride == null || string.IsNullOrWhiteSpace(message)) throw new HubException("Unknown ride or empty message.");
            s.AddChat(ride, false, message);
        }
    }
}
