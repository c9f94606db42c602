// Uses the library as a caller would: start a framework on a map, find an object, test a geometry
// against it and make a route. Usage: dotnet run --project example [-- <map file>]
using System;
using System.Threading;
using BriroTor;

// Starts a framework on a map file, reports its map count and scale, finds objects by text, tests
// a square in degrees against the first match, and builds a route between two points. The route
// request is asynchronous, so the program waits on an event for its answer. It exits with 1 if the
// framework fails to start, otherwise 0. Without an argument it uses example.map beside the
// program.
string mapFile = args.Length > 0 ? args[0] : System.IO.Path.Combine(AppContext.BaseDirectory, "example.map");
using Framework framework = new Framework(new FrameworkParam { MapFileName = mapFile, ViewWidth = 800, ViewHeight = 600 });
if (framework.LastError != Result.Success)
{
    Console.WriteLine($"Could not start on {mapFile}: {framework.LastError}");
    return 1;
}
Console.WriteLine($"Maps loaded: {framework.MapCount}");
Console.WriteLine($"Scale: 1:{framework.ScaleDenominatorInView:F0}");

MapObjectList found = new MapObjectList();
framework.Find(found, new FindParam { Text = "Museum" });
Console.WriteLine($"Objects named Museum: {found.Count}");

using (Geometry square = new Geometry(CoordType.Degree, true))
{
    square.AppendPoint(0.0035, 51.0035);
    square.AppendPoint(0.0045, 51.0035);
    square.AppendPoint(0.0045, 51.0045);
    square.AppendPoint(0.0035, 51.0045);
    Console.WriteLine($"A square around the museum: {square.IntersectionType(found[0])}");
}

RouteCoordSet coordinates = new RouteCoordSet();
coordinates.RoutePointList.Add(new RoutePoint { X = 0.0, Y = 51.0 });
coordinates.RoutePointList.Add(new RoutePoint { X = 0.02, Y = 51.01 });
// The delegate overwrites these starting values before Wait returns.
Result routeResult = Result.ErrorNoRoute;
Route route = null;
using (ManualResetEventSlim answered = new ManualResetEventSlim())
{
    framework.CreateRouteAsync((result, newRoute) => { routeResult = result; route = newRoute; answered.Set(); }, null, coordinates, false);
    // Blocks until the delegate sets the event, so routeResult and route are read only after the
    // engine has answered.
    answered.Wait();
}
Console.WriteLine($"Route: {routeResult}");
if (route != null)
{
    Console.WriteLine($"Toll road distance: {route.TollRoadDistance:F0} m");
    Turn turn = framework.FirstTurn;
    Console.WriteLine($"First turn: {turn.Type} from {turn.FromName} onto {turn.ToName} after {turn.Distance:F0} m");
    // The route belongs to the caller once the delegate hands it over, so it is disposed here.
    route.Dispose();
}
foreach (MapObject mapObject in found)
    mapObject.Dispose();
return 0;
