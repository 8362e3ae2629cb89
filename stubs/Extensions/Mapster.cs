// Stand-in for Mapster's Adapt<T>() (Mapster is served only for .NET 6+, not net48): copies readable
// properties into the writable properties of the same name and a compatible type.
namespace Mapster
{
    public static class TypeAdapterExtensions
    {
        public static T Adapt<T>(this object source) where T : new()
        {
            var target = new T();
            if (source == null) return target;
            foreach (var from in source.GetType().GetProperties())
            {
                var to = typeof(T).GetProperty(from.Name);
                if (to != null && to.CanWrite && from.CanRead && to.PropertyType.IsAssignableFrom(from.PropertyType))
                    to.SetValue(target, from.GetValue(source));
            }
            return target;
        }
    }
}
