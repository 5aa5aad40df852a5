// Does the host's part that BepInEx and Unity do in the game: loads the other plug-ins named on the
// command line, creates CursePlugin, calls its private Awake once and prints the card list.
using System;
using System.Reflection;
using RENLELIO.Curse;
using RENLELIO.Gift;

foreach (var path in args)
    Assembly.LoadFrom(path);
typeof(CursePlugin).GetMethod("Awake", BindingFlags.Instance | BindingFlags.NonPublic)!.Invoke(new CursePlugin(), null);
foreach (var card in Plugin.All)
    Console.WriteLine($"{card.Id}\t{card.Name}\t{card.Desc.Replace("\n", " / ")}" + (card.Available?.Invoke() == false ? "\t(unavailable)" : ""));
