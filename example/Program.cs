// The host's part: starts the engine stand-in on the Manager scene and hands it standard input's
// commands. `--editor` runs the game as inside the editor.
using System;
using System.Linq;
using UnityEngine;

Scenes.Register();
Engine.Start("Manager", Console.WriteLine, args.Contains("--editor"));
Engine.Run(Console.In);
