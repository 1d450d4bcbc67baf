// The console start: `--api <address of the backend>` and `--data <folder for the phone's files>`.
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Dratador.Host
{
    public static class Program
    {
        const string Help = "show | set <Property> <value> | run <Command> [argument] | call <Method> [arguments...] | back | quit   (an argument may be List[i], an item of a list property)";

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
                        case "yes": case "no": session.Setup.Dialogs.Question?.TrySetResult(words[0] == "yes"); break;
                        case "set": session.Set(words[1], words.Length > 2 ? words[2] : ""); break;
                        case "run": await session.Run(words[1], words.Length > 2 ? words[2] : null); break;
                        case "call":
                            var result = await session.Call(words[1], words.Length > 2 ? words[2].Split(' ') : new string[0]);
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
    }
}
