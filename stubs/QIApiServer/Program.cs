// Stand-in for the product's statistics engine server (QIApiServer), which is a separate product and not part of this project.
// Start: dotnet run --project stubs/QIApiServer -- --urls http://127.0.0.1:PORT [--updates <folder>]
// POST /<Name> for each method of QIApiServer.WebClient.QIWebClient (<Name>Async): the body is <Name>Input as JSON, the answer
// <Name>Output (StandInEngine.cs). GET /OBVETRA_project/<file> serves version.xml, UpdateList.xml, ... from the --updates folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Configuration;
using Newtonsoft.Json;
using QIApiServer;
using QIApiServer.WebClient;

WebApplicationBuilder builder = WebApplication.CreateBuilder(args);
WebApplication app = builder.Build();
string updatesFolder = builder.Configuration["updates"];

HashSet<string> routes = new HashSet<string>(
    typeof(QIWebClient).GetMethods().Where(m => m.DeclaringType == typeof(QIWebClient) && m.Name.EndsWith("Async"))
                                    .Select(m => m.Name.Substring(0, m.Name.Length - "Async".Length)));

app.MapPost("/{name}", async (string name, HttpRequest request) =>
{
    if (!routes.Contains(name))
    {
        return Results.NotFound();
    }
    string body = await new StreamReader(request.Body).ReadToEndAsync();
    return Results.Text(JsonConvert.SerializeObject(StandInEngine.Answer(name, body)), "application/json");
});

// IpSetting.serverUpdateListUrl has a doubled slash (OBVETRA_project//UpdateList.xml): only the file name counts.
app.MapGet("/OBVETRA_project/{**file}", (string file) =>
{
    string path = string.IsNullOrEmpty(updatesFolder) || string.IsNullOrEmpty(file) ? null : Path.Combine(updatesFolder, Path.GetFileName(file));
    return path != null && File.Exists(path) ? Results.File(Path.GetFullPath(path), path.EndsWith(".xml") ? "application/xml" : "application/octet-stream") : Results.NotFound();
});

app.Run();
