// The console start: `--api <address of the backend>` and `--data <folder for the phone's files>`.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Xamarin.Essentials;

namespace Dratador.Host
{
    public static class Program
    {
        const string Help = "show | set <Property or Constants.Name> <value> | run <Command> [argument] | call <Method> [arguments...]"
            + " | open <ViewModel> | publish <PublishMessage method> [arguments...] | network none|internet | yes|no | back | quit"
            + "   (a property or argument may be a path A.B[i].C; an argument \"quoted text\" or JSON)";

        public static async Task Main(string[] args)
        {
            string Option(string name, string fallback)
            {
                var index = Array.IndexOf(args, name);
                return index >= 0 && index + 1 < args.Length ? args[index + 1] : fallback;
            }

            HostSetup.Configure(Option("--api", ""), Option("--data", "phone-data"));
            var session = new HostSession();
            await session.StartAsync();
            Console.WriteLine(Help);
            Console.WriteLine(session.Describe());
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                var words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
                if (words.Length == 0)
                    continue;
                try
                {
                    switch (words[0])
                    {
                        case "quit": return;
                        case "show": break;
                        case "back": await session.Back(); break;
                        case "yes":
                        case "no":
                            session.Setup.Dialogs.Question?.TrySetResult(words[0] == "yes");
                            await session.SettleAsync();
                            break;
                        case "set":
                            session.Set(words[1], words.Length > 2 ? words[2] : "");
                            await session.SettleAsync();
                            break;
                        case "run": await session.Run(words[1], words.Length > 2 ? words[2] : null); break;
                        case "open": await session.Open(words[1]); break;
                        case "network": Connectivity.NetworkAccess = Enum.Parse<NetworkAccess>(words[1], true); break;
                        case "call":
                        case "publish":
                            var arguments = words.Length > 2 ? Arguments(words[2]) : new string[0];
                            var result = words[0] == "call" ? await session.Call(words[1], arguments) : await session.Publish(words[1], arguments);
                            if (result != null)
                                Console.WriteLine("=> " + Newtonsoft.Json.JsonConvert.SerializeObject(result));
                            break;
                        default: Console.WriteLine(Help); continue;
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine("error: " + ex.GetBaseException().Message);
                }
                Console.WriteLine(session.Describe());
            }
        }

        /// <summary>The arguments on a line, split at spaces outside "quoted text" and JSON.</summary>
        static string[] Arguments(string text)
        {
            var arguments = new List<string>();
            var argument = new StringBuilder();
            var depth = 0;
            var quoted = false;
            for (var i = 0; i < text.Length; i++)
            {
                var c = text[i];
                if (c == ' ' && depth == 0 && !quoted)
                {
                    if (argument.Length > 0)
                        arguments.Add(argument.ToString());
                    argument.Clear();
                    continue;
                }
                if (c == '"' && (i == 0 || text[i - 1] != '\\'))
                    quoted = !quoted;
                else if (!quoted && (c == '{' || c == '['))
                    depth++;
                else if (!quoted && (c == '}' || c == ']'))
                    depth--;
                argument.Append(c);
            }
            if (argument.Length > 0)
                arguments.Add(argument.ToString());
            return arguments.ToArray();
        }
    }
}
