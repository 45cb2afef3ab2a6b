// Stand-in for the Silverlight XAML reader: creates the elements a page's embedded XAML names,
// fills the page's fields of the same names, hooks the named handlers and sets plain properties.
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace System.Windows
{
    internal static class Xaml
    {
        internal static readonly XNamespace X = "http://schemas.microsoft.com/winfx/2006/xaml";

        internal static XElement Read(Assembly assembly, string name)
        {
            using (var stream = assembly.GetManifestResourceStream(name) ?? throw new InvalidOperationException("No XAML resource " + name))
                return XElement.Load(stream);
        }

        internal static void Build(object component, XElement element, object target)
        {
            foreach (XAttribute a in element.Attributes())
            {
                if (a.Name == X + "Name")
                {
                    ((FrameworkElement)component).Names[a.Value] = target;
                    component.GetType().GetField(a.Value, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)?.SetValue(component, target);
                }
                else if (target.GetType().GetEvent(a.Name.LocalName) is EventInfo e)
                    e.AddEventHandler(target, Delegate.CreateDelegate(e.EventHandlerType, component, a.Value));
                else if (target.GetType().GetProperty(a.Name.LocalName) is PropertyInfo p)
                {
                    Type type = Nullable.GetUnderlyingType(p.PropertyType) ?? p.PropertyType;
                    p.SetValue(target, type.IsEnum ? Enum.Parse(type, a.Value) : Convert.ChangeType(a.Value, type == typeof(object) ? typeof(string) : type));
                }
            }
            foreach (XElement child in element.Elements())
            {
                // A property element (Page.Resources, Application.ApplicationLifetimeObjects) holds
                // objects that belong to its owner.
                Build(component, child, child.Name.LocalName.Contains('.') ? target
                    : Activator.CreateInstance(typeof(Xaml).Assembly.GetTypes().First(t => t.Name == child.Name.LocalName)));
            }
        }
    }
}
