using System;
using IEdw;

// Starts the viewer library and prints what the application reports.
var app = new Edw_App();
Console.WriteLine($"Version: {app.GetVersion()} ({app.GetVersionNumber()})");

IEdw_Options options = app.GetOptions();
options.SetOption("LengthUnit", "in");
Console.WriteLine($"LengthUnit: {options.GetOptionStr("LengthUnit")} (default {options.GetDefaultOptionStr("LengthUnit")})");
