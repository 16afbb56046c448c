using Example.Components;
using SELVILOR.MuiBlazor;

var builder = WebApplication.CreateBuilder(args);
// Serves the library's _content/ files when run from source in any environment.
builder.WebHost.UseStaticWebAssets();

builder.Services.AddRazorComponents().AddInteractiveServerComponents();
builder.Services.AddMuiBlazor();
builder.Services.AddMuiTheme();

var app = builder.Build();

app.UseAntiforgery();
app.MapStaticAssets();
app.MapRazorComponents<App>().AddInteractiveServerRenderMode();

app.Run();
