// Stand-in for the game's level server, not the server itself: it stores uploaded levels in a data
// folder (setting "Data", default "levels") and serves them back, with the list of their names.
// Start it on loopback only: dotnet run --project stubs/LevelServer -- --urls http://127.0.0.1:5080 --Data DIR
var app = WebApplication.Create(args);
var data = Directory.CreateDirectory(app.Configuration["Data"] ?? "levels").FullName;

// Stores the form's file part under its file name and adds that name as a line to LevelsList.txt.
app.MapPost("/Scripts/LevelUploader.php", async (HttpRequest request) =>
{
	var file = (await request.ReadFormAsync()).Files["file"];
	if (file == null) return Results.BadRequest();
	var name = Path.GetFileName(file.FileName);
	using (var stream = File.Create(Path.Combine(data, name)))
		await file.CopyToAsync(stream);
	await File.AppendAllTextAsync(Path.Combine(data, "LevelsList.txt"), name + "\n");
	return Results.Ok();
});

app.MapGet("/Scripts/Levels/{name}", (string name) =>
{
	var path = Path.Combine(data, Path.GetFileName(name));
	return File.Exists(path) ? Results.Text(File.ReadAllText(path)) : Results.NotFound();
});

app.Run();
