// The start's reading of typed lines: show the visible view model, set a property, run a command or
// a public method, go back. Tests drive the same session.
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Input;
using MvvmCross.ViewModels;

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
                var now = Describe() + Setup.Dialogs.Shown.Count;
                still = now == last ? still + 150 : 0;
                last = now;
            }
        }

        public void Set(string property, string value)
        {
            var info = Property(property);
            info.SetValue(Current, Convert(value, info.PropertyType));
        }

        public object Get(string property) => Property(property).GetValue(Current);

        public async Task Run(string command, string argument = null)
        {
            var value = (ICommand)Get(command);
            value.Execute(argument == null ? null : Resolve(argument, typeof(object)));
            await SettleAsync();
        }

        public async Task<object> Call(string method, params string[] arguments)
        {
            var info = Current.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
                .First(m => m.Name == method && m.GetParameters().Length >= arguments.Length
                            && m.GetParameters().Skip(arguments.Length).All(p => p.HasDefaultValue));
            var parameters = info.GetParameters();
            var values = parameters.Select((p, i) => i < arguments.Length ? Resolve(arguments[i], p.ParameterType) : p.DefaultValue).ToArray();
            var result = info.Invoke(Current, values);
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

        PropertyInfo Property(string name)
            => Current.GetType().GetProperty(name) ?? throw new ArgumentException("No property " + name);

        /// <summary>A value typed on a line: null, a list item of the view model as Name[i], or text.</summary>
        object Resolve(string text, Type type)
        {
            var item = Regex.Match(text, @"^(\w+)\[(\d+)\]$");
            if (item.Success && Current.GetType().GetProperty(item.Groups[1].Value) != null)
                return ((IEnumerable)Get(item.Groups[1].Value)).Cast<object>().ElementAt(int.Parse(item.Groups[2].Value));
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
