// Stands in for Door, the Basic4ppc library that reaches .NET objects by reflection: the members that src/b4p.cs calls.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;

namespace Door
{
	public class Object
	{
		public static string System_Drawing = ", " + typeof(Bitmap).Assembly.FullName;
		public object Value;

		public Object(bool newObject)
		{
		}

		public void FromControl(object control)
		{
			Value = control;
		}

		public void SetProperty(string name, string text)
		{
			PropertyInfo property = Value.GetType().GetProperty(name);
			property.SetValue(Value, TypeDescriptor.GetConverter(property.PropertyType).ConvertFromInvariantString(text), null);
		}

		public void CreateNew(string typeName, object[] args)
		{
			Value = Activator.CreateInstance(Type.GetType(typeName, true), args);
		}
	}

	public class ObjectArray
	{
		public object[] Value;

		public ObjectArray(int size)
		{
			Value = new object[size];
		}

		public void SetObject(int index, object value)
		{
			Value[index] = value;
		}
	}
}
