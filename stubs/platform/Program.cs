// Stand-in for the JXGZRJ real-name platform: checks the token and the required fields of an attendance push.
using System.Text;
using System.Text.Json.Nodes;

var app = WebApplication.Create(args);
string token = Convert.ToBase64String(Encoding.UTF8.GetBytes(app.Configuration["AppKey"] + "_" + app.Configuration["AppSecret"]));

app.MapPost("/inspect_platform/openapi/attendance", (HttpRequest request, JsonObject body) =>
{
    string missing = new[] { "id_card", "worker_name", "attendance_time" }.FirstOrDefault(name => string.IsNullOrEmpty(body[name]?.ToString()));
    (int code, string message) = request.Headers["token"] != token ? (401, "invalid token")
        : missing != null ? (400, missing + " is required")
        : (200, "attendance accepted");
    Console.WriteLine("{0} {1}: {2}", code, message, body.ToJsonString());
    return new { code, message };
});

app.Run();
