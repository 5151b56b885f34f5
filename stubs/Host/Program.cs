// Stand-in for the host web application that loads the module.
using SeldeLia.DevKit.Clients.WebApp;

var builder = WebApplication.CreateBuilder(args);
builder.AddWebAppClientModule(typeof(Program));
var app = builder.Build();
app.UseWebAppClientModule();
app.Run();
