// Stand-in for the phone itself: launches mySozluk, and after launch and after each action shows
// the current page's class and its named elements once the app is idle. Actions come one a line
// on standard input: tap NAME, type NAME TEXT, pick NAME INDEX, quit. The settings file is the
// first argument (default ~/.mySozluk.json).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Controls;
using Microsoft.Phone;

Device.Launch<mySozluk.App>(args.Length > 0 ? args[0]
    : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".mySozluk.json"));
Show();
for (string line; (line = Console.ReadLine()) != null && line != "quit"; Show())
{
    string[] words = line.Split(' ', 3);
    switch (words[0], words.Length > 1 ? Device.Page.Names.GetValueOrDefault(words[1]) : null)
    {
        case ("tap", ButtonBase button):
            Device.Run(button.Tap);
            break;
        case ("type", TextBox box):
            Device.Run(() => box.Text = words.Length > 2 ? words[2] : "");
            break;
        case ("pick", ListBox list) when words.Length > 2 && int.TryParse(words[2], out int index)
                && index >= -1 && index < (list.ItemsSource?.Cast<object>().Count() ?? 0):
            Device.Run(() => list.SelectedIndex = index);
            break;
        default:
            Console.WriteLine("? tap NAME | type NAME TEXT | pick NAME INDEX | quit");
            break;
    }
}
Device.Close();

static void Show()
{
    Console.WriteLine("== " + Device.Page?.GetType().FullName);
    foreach (var (name, element) in Device.Page?.Names ?? new())
        Console.WriteLine($"   {name}: {element}");
}
