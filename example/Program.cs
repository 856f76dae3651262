/*
 * Builds a host with the real-name services and an in-memory CAP publisher. It resolves the
 * provider keyed by the configured Provider value, then pushes each configured attendance item in
 * turn using the Auth credentials.
 */
using DotNetCore.CAP;
using VelraTro.Security.Model;
using VelraTro.Security.Upstream;
using Stubs;

var builder = WebApplication.CreateBuilder(args);
builder.Services.AddRealNameService();
builder.Services.AddSingleton<ICapPublisher, CapPublisher>();
var app = builder.Build();

var service = app.Services.GetRequiredKeyedService<BaseRealNameService>(app.Configuration["Provider"]);
var auth = app.Configuration.GetSection("Auth").Get<AuthInfo>();
foreach (var item in app.Configuration.GetSection("Items").Get<AttendanceItem[]>())
{
    await service.PushAttendAsync(item, auth);
}
