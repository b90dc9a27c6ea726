// Replaces part of the CSnakes.Runtime package (not served by any registry): the converters that
// generated bindings name to turn a returned Python object into a .NET value.
using PythonNet = Python.Runtime;

namespace CSnakes.Runtime.Python;

/// <summary>Converts a Python object to <typeparamref name="T"/>; called with the GIL held.</summary>
public interface IPyObjectImporter<T>
{
    static abstract T BareImport(PyObject obj);
}

public static class PyObjectImporters
{
    /// <summary>str to string.</summary>
    public sealed class String : IPyObjectImporter<string>
    {
        public static string BareImport(PyObject obj)
        {
            if (!PythonNet.PyString.IsStringType(obj.Handle))
            {
                throw new InvalidCastException($"Expected a Python str, got {obj.TypeName()}.");
            }

            return obj.Handle.As<string>();
        }
    }

    /// <summary>list or tuple to a read-only list, each item converted by <typeparamref name="TImporter"/>.</summary>
    public sealed class List<TItem, TImporter> : IPyObjectImporter<IReadOnlyList<TItem>>
        where TImporter : IPyObjectImporter<TItem>
    {
        public static IReadOnlyList<TItem> BareImport(PyObject obj)
        {
            if (!PythonNet.PyList.IsListType(obj.Handle) && !PythonNet.PyTuple.IsTupleType(obj.Handle))
            {
                throw new InvalidCastException($"Expected a Python list, got {obj.TypeName()}.");
            }

            var length = obj.Handle.Length();
            var items = new global::System.Collections.Generic.List<TItem>((int)length);
            for (var index = 0; index < length; index++)
            {
                using var item = new PyObject(obj.Handle.GetItem(index));
                items.Add(TImporter.BareImport(item));
            }

            return items;
        }
    }

    /// <summary>dict to a read-only dictionary, keys and values converted by their importers.</summary>
    public sealed class Dictionary<TKey, TValue, TKeyImporter, TValueImporter> : IPyObjectImporter<IReadOnlyDictionary<TKey, TValue>>
        where TKey : notnull
        where TKeyImporter : IPyObjectImporter<TKey>
        where TValueImporter : IPyObjectImporter<TValue>
    {
        public static IReadOnlyDictionary<TKey, TValue> BareImport(PyObject obj)
        {
            if (!PythonNet.PyDict.IsDictType(obj.Handle))
            {
                throw new InvalidCastException($"Expected a Python dict, got {obj.TypeName()}.");
            }

            var result = new global::System.Collections.Generic.Dictionary<TKey, TValue>();
            using var keys = obj.Handle.InvokeMethod("keys");
            using var iterator = keys.GetIterator();
            while (iterator.MoveNext())
            {
                using var key = new PyObject(iterator.Current);
                using var value = new PyObject(obj.Handle.GetItem(key.Handle));
                result[TKeyImporter.BareImport(key)] = TValueImporter.BareImport(value);
            }

            return result;
        }
    }

    /// <summary>A Python generator to a .NET iterator that resumes it one item at a time.</summary>
    public sealed class Generator<TYield, TSend, TReturn, TYieldImporter, TReturnImporter>
        : IPyObjectImporter<IGeneratorIterator<TYield, TSend, TReturn>>
        where TYieldImporter : IPyObjectImporter<TYield>
        where TReturnImporter : IPyObjectImporter<TReturn>
    {
        public static IGeneratorIterator<TYield, TSend, TReturn> BareImport(PyObject obj)
        {
            if (!obj.Handle.HasAttr("__next__") || !obj.Handle.HasAttr("send"))
            {
                throw new InvalidCastException($"Expected a Python generator, got {obj.TypeName()}.");
            }

            return new GeneratorIterator<TYield, TSend, TReturn, TYieldImporter>(obj.Clone());
        }
    }

    /// <summary>
    /// No fixed conversion: the object itself for <see cref="PyObject"/>, otherwise pythonnet's
    /// conversion to <typeparamref name="T"/>.
    /// </summary>
    public sealed class Runtime<T> : IPyObjectImporter<T>
    {
        public static T BareImport(PyObject obj)
        {
            if (typeof(T) == typeof(PyObject))
            {
                return (T)(object)obj.Clone();
            }

            return obj.Handle.As<T>();
        }
    }
}
