/*
 * Prints the library's version, sets the length unit option to "in" and echoes it beside its
 * default, then loads a model into a new document. It then prints the document's kind, the size of
 * the list each manager returns and one mass figure. A load failure prints the document's last
 * error and exits with code 1; success exits with 0.
 */
using System;
using IEdw;

// Starts the viewer library, opens a model file and prints what the document reports.
var app = new Edw_App();
Console.WriteLine($"Version: {app.GetVersion()} ({app.GetVersionNumber()})");

IEdw_Options options = app.GetOptions();
options.SetOption("LengthUnit", "in");
Console.WriteLine($"LengthUnit: {options.GetOptionStr("LengthUnit")} (default {options.GetDefaultOptionStr("LengthUnit")})");

// With no command-line argument, the file read is sample.json in the program's own base directory.
string path = args.Length > 0 ? args[0] : System.IO.Path.Combine(AppContext.BaseDirectory, "sample.json");
IEdw_Doc doc = app.CreateNewDoc();
int status = doc.LoadFromFile(path, "");
if (status != 0)
{
    Console.WriteLine($"Could not open {path}: {doc.GetLastError()}");
    return 1;
}

string kind = doc.isAssembly ? "assembly" : doc.isPart ? "part" : doc.isDrawing ? "drawing" : "unknown";
Console.WriteLine($"Opened {doc.FilenameAndPath()}: {kind}");
Console.WriteLine($"Configurations: {doc.GetConfigMgr().Configs.Count}");
Console.WriteLine($"Sheets: {doc.GetDrawingMgr().SheetIDs.Count}");
Console.WriteLine($"Explodes: {doc.GetExplodeMgr().Explodes.Count}");
Console.WriteLine($"3D views: {doc.Get3DViewsMgr().Views.Count}");
Console.WriteLine($"Layers: {doc.GetLayerMgr().GetLayers().Count}");
Console.WriteLine($"Markups: {doc.GetMarkupMgr().GetRootMarkups().Count}");
IEdw_MassProperties mass = doc.GetMassProperties();
mass.MassProperties();
Console.WriteLine($"Mass: {mass.GetMassProperties(0, 2)}");
return 0;
