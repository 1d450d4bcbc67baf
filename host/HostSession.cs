// The start's reading of typed lines: show the visible view model, set a property or a Constants value,
// run a command or a public method, open a screen, publish a message, go back. Tests drive the same session.
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Input;
using Dratador.Mobile.Core;
using Dratador.Mobile.Core.Utility;
using MvvmCross;
using MvvmCross.Navigation;
using MvvmCross.ViewModels;
using Newtonsoft.Json;

namespace Dratador.Host
{
    public class HostSession
    {
        public HostSetup Setup { get; } = new HostSetup();

        public IMvxViewModel Current => Setup.Presenter.Current;

        /// <summary>Starts App as the phone does and waits for the first screen's data.</summary>
        public async Task StartAsync()
        {
            Setup.Initialize();
            await Setup.StartAsync();
            await SettleAsync();
        }

        /// <summary>
        /// Waits until the app is still: the visible view model's Initialize has finished and what
        /// the screen shows (its view model, values and the dialogs) has not changed for a while.
        /// A value that differs between two reads in a row (a new file name each time) is not counted.
        /// </summary>
        public async Task SettleAsync(int milliseconds = 450)
        {
            var still = 0;
            var last = "";
            for (var waited = 0; waited < 15000 && still < milliseconds; waited += 150)
            {
                var task = Current?.InitializeTask;
                if (task != null && !task.IsCompleted)
                    await Task.WhenAny(task, Task.Delay(10000));
                await Task.Delay(150);
                var now = string.Join("\n", Describe().Split('\n').Intersect(Describe().Split('\n'))) + Setup.Dialogs.Shown.Count;
                still = now == last ? still + 150 : 0;
                last = now;
            }
        }

        /// <summary>Sets what a path names (see Get) to a typed value.</summary>
        public void Set(string path, string value)
        {
            var (owner, name, _) = Locate(path);
            var member = Member(owner, name);
            var target = owner is Type ? null : owner;
            if (member is PropertyInfo property)
                property.SetValue(target, Resolve(value, property.PropertyType));
            else
                ((FieldInfo)member).SetValue(target, Resolve(value, ((FieldInfo)member).FieldType));
        }

        /// <summary>What a path names: A.B[i].C from the visible view model, or Constants.Name.</summary>
        public object Get(string path)
        {
            var (owner, name, index) = Locate(path);
            return Item(Read(owner, name), index);
        }

        public async Task Run(string command, string argument = null)
        {
            var value = (ICommand)Get(command);
            value.Execute(argument == null ? null : Resolve(argument, typeof(object)));
            await SettleAsync();
        }

        public Task<object> Call(string method, params string[] arguments) => Invoke(Current, method, arguments);

        /// <summary>Publishes a message through the app's own PublishMessage, as the Android screens do.</summary>
        public Task<object> Publish(string method, params string[] arguments) => Invoke(new PublishMessage(), method, arguments);

        /// <summary>Opens a screen through the navigation service, as the tab bar and the menus do.</summary>
        public async Task Open(string viewModel)
        {
            var type = typeof(App).Assembly.GetTypes().First(t => t.Name == viewModel && typeof(IMvxViewModel).IsAssignableFrom(t));
            await Mvx.IoCProvider.Resolve<IMvxNavigationService>().Navigate(type);
            await SettleAsync();
        }

        async Task<object> Invoke(object target, string method, string[] arguments)
        {
            var info = target.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
                .First(m => m.Name == method && m.GetParameters().Length >= arguments.Length
                            && m.GetParameters().Skip(arguments.Length).All(p => p.HasDefaultValue));
            var parameters = info.GetParameters();
            var values = parameters.Select((p, i) => i < arguments.Length ? Resolve(arguments[i], p.ParameterType) : p.DefaultValue).ToArray();
            var result = info.Invoke(target, values);
            if (result is Task task)
            {
                await task;
                result = task.GetType().IsGenericType ? task.GetType().GetProperty("Result").GetValue(task) : null;
                if (result?.GetType().Name == "VoidTaskResult")
                    result = null;
            }
            await SettleAsync();
            return result;
        }

        public async Task Back()
        {
            await Setup.Presenter.Close(Current);
            await SettleAsync();
        }

        /// <summary>The object holding a path's last member (the Constants type for Constants.Name), that member's name and its list index.</summary>
        (object Owner, string Name, int? Index) Locate(string path)
        {
            object owner = Current;
            var parts = path.Split('.');
            if (parts[0] == nameof(Constants) && parts.Length > 1)
            {
                owner = typeof(Constants);
                parts = parts.Skip(1).ToArray();
            }
            for (var i = 0; ; i++)
            {
                var step = Regex.Match(parts[i], @"^(\w+)(?:\[(\d+)\])?$");
                var index = step.Groups[2].Success ? int.Parse(step.Groups[2].Value) : (int?)null;
                if (i == parts.Length - 1)
                    return (owner, step.Groups[1].Value, index);
                owner = Item(Read(owner, step.Groups[1].Value), index);
            }
        }

        static MemberInfo Member(object owner, string name)
        {
            var type = owner as Type ?? owner.GetType();
            return (MemberInfo)type.GetProperty(name) ?? type.GetField(name) ?? throw new ArgumentException("No property " + name);
        }

        static object Read(object owner, string name)
        {
            var member = Member(owner, name);
            var target = owner is Type ? null : owner;
            return member is PropertyInfo property ? property.GetValue(target) : ((FieldInfo)member).GetValue(target);
        }

        static object Item(object list, int? index) => index == null ? list : ((IEnumerable)list).Cast<object>().ElementAt(index.Value);

        /// <summary>
        /// A value typed on a line: null, "quoted text", JSON read as the type, a path (A.B[i].C, see Get)
        /// from the visible view model, or text.
        /// </summary>
        object Resolve(string text, Type type)
        {
            if (text == "null")
                return null;
            if (text.StartsWith("\""))
                return Convert(JsonConvert.DeserializeObject<string>(text), type);
            if (text.StartsWith("{") || text.StartsWith("["))
                return JsonConvert.DeserializeObject(text, type);
            var first = Regex.Match(text, @"^(\w+)(?:\[\d+\])?(?:\.\w+(?:\[\d+\])?)*$");
            if (first.Success && (text.Contains('.') || text.Contains('['))
                && (first.Groups[1].Value == nameof(Constants) || Current.GetType().GetProperty(first.Groups[1].Value) != null))
                return Get(text);
            return Convert(text, type);
        }

        static object Convert(string text, Type type)
        {
            if (text == "null")
                return null;
            var target = Nullable.GetUnderlyingType(type) ?? type;
            if (target == typeof(object) || target == typeof(string))
                return text;
            if (target.IsEnum)
                return Enum.Parse(target, text);
            if (target == typeof(DateTime))
                return DateTime.Parse(text, System.Globalization.CultureInfo.InvariantCulture);
            return System.Convert.ChangeType(text, target, System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>The visible view model: its properties with their values, its commands and methods.</summary>
        public string Describe()
        {
            var viewModel = Current;
            if (viewModel == null)
                return "(no screen)";
            var type = viewModel.GetType();
            var lines = new System.Collections.Generic.List<string> { "== " + type.Name };
            foreach (var property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.GetIndexParameters().Length == 0 && p.Name != "InitializeTask"))
            {
                object value;
                try { value = property.GetValue(viewModel); } catch (Exception ex) { value = "(" + ex.GetBaseException().Message + ")"; }
                if (value is ICommand)
                    lines.Add($"  command {property.Name}");
                else if (value is IEnumerable list && !(value is string))
                    lines.Add($"  {property.Name} = [{string.Join(", ", list.Cast<object>().Take(5).Select(Text))}{(list.Cast<object>().Count() > 5 ? ", ..." : "")}]");
                else if (property.PropertyType.Namespace?.StartsWith("MvvmCross") != true)
                    lines.Add($"  {property.Name} = {Text(value)}");
            }
            var methods = type.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly).Where(m => !m.IsSpecialName);
            lines.Add("  methods: " + string.Join(", ", methods.Select(m => m.Name + "(" + string.Join(", ", m.GetParameters().Select(p => p.Name)) + ")")));
            return string.Join(Environment.NewLine, lines);
        }

        static string Text(object value)
        {
            if (value == null)
                return "null";
            if (value is string || value.GetType().IsPrimitive || value is DateTime || value is decimal || value.GetType().IsEnum)
                return value.ToString();
            if (value.GetType().Namespace?.StartsWith("Dratador.Mobile.Core.Model") != true && !(value is IEnumerable))
                return "(" + value.GetType().Name + ")";
            try { return Newtonsoft.Json.JsonConvert.SerializeObject(value, Newtonsoft.Json.Formatting.None); }
            catch (Exception) { return "(" + value.GetType().Name + ")"; }
        }
    }
}
