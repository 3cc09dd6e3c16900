// Stand-in for UnityEngine.AndroidJavaObject, AndroidJavaClass, AndroidJavaProxy and AndroidJavaException: calls reach the C# stand-ins in Java/, whose full type name is the Java class name.
using System;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine {

	public class AndroidJavaException : Exception {
		public AndroidJavaException(string message) : base(message) {
		}
	}

	public class AndroidJavaObject : IDisposable {
		private const BindingFlags Instance = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
		internal Type javaClass;
		internal object instance;

		public AndroidJavaObject(string className, params object[] args) {
			javaClass = FindClass(className);
			args = Unwrap(args);
			foreach (ConstructorInfo ctor in javaClass.GetConstructors(Instance)) {
				object[] converted = Match(ctor.GetParameters(), args);
				if (converted != null) {
					instance = ctor.Invoke(converted);
					return;
				}
			}
			throw new AndroidJavaException("java.lang.NoSuchMethodError: no constructor of " + className + " takes " + args.Length + " arguments");
		}

		internal AndroidJavaObject(Type javaClass, object instance) {
			this.javaClass = javaClass;
			this.instance = instance;
		}

		public void Call(string methodName, params object[] args) {
			Invoke(Instance, methodName, args);
		}

		public T Call<T>(string methodName, params object[] args) {
			return Convert<T>(Invoke(Instance, methodName, args));
		}

		/// <summary>
		/// Does nothing here, while Unity's Dispose releases the Java reference the object holds.
		/// </summary>
		public void Dispose() {
		}

		internal static Type FindClass(string className) {
			Type type = typeof(AndroidJavaObject).Assembly.GetType(className);
			if (type == null) {
				throw new AndroidJavaException("java.lang.ClassNotFoundException: " + className);
			}
			return type;
		}

		internal object Invoke(BindingFlags flags, string methodName, object[] args) {
			args = Unwrap(args);
			foreach (MethodInfo method in javaClass.GetMethods(flags)) {
				if (method.Name != methodName) {
					continue;
				}
				object[] converted = Match(method.GetParameters(), args);
				if (converted != null) {
					return Run(method, method.IsStatic ? null : instance, converted);
				}
			}
			throw new AndroidJavaException("java.lang.NoSuchMethodError: " + javaClass.FullName + "." + methodName);
		}

		// Runs a stand-in's method; its exceptions pass through as thrown.
		internal static object Run(MethodInfo method, object target, object[] args) {
			try {
				return method.Invoke(target, args);
			} catch (TargetInvocationException e) {
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				return null;
			}
		}

		internal static T Convert<T>(object value) {
			Type type = typeof(T);
			if (value == null) {
				return default(T);
			}
			if (value is T) {
				return (T)value;
			}
			if (type == typeof(AndroidJavaObject)) {
				return (T)(object)Wrap(value);
			}
			if (type == typeof(AndroidJavaObject[])) {
				object[] items = (object[])value;
				AndroidJavaObject[] wrapped = new AndroidJavaObject[items.Length];
				for (int i = 0; i < items.Length; i++) {
					wrapped[i] = Wrap(items[i]);
				}
				return (T)(object)wrapped;
			}
			if (type == typeof(string)) {
				return (T)(object)value.ToString();
			}
			return (T)System.Convert.ChangeType(value, type);
		}

		// A Java-side value as the C# side sees it: strings, primitives and arrays as they are, objects wrapped.
		internal static object WrapValue(object value) {
			if (value == null || value is string || value.GetType().IsPrimitive || value is Array || value is AndroidJavaObject || value is AndroidJavaProxy) {
				return value;
			}
			return Wrap(value);
		}

		private static AndroidJavaObject Wrap(object value) {
			if (value == null || value is AndroidJavaObject) {
				return (AndroidJavaObject)value;
			}
			return new AndroidJavaObject(value.GetType(), value);
		}

		private static object[] Unwrap(object[] args) {
			if (args == null) {
				return new object[0];
			}
			object[] result = new object[args.Length];
			for (int i = 0; i < args.Length; i++) {
				AndroidJavaObject obj = args[i] as AndroidJavaObject;
				result[i] = obj != null ? obj.instance : args[i];
			}
			return result;
		}

		// The arguments converted to the parameters' types, or null when they do not fit.
		internal static object[] Match(ParameterInfo[] parameters, object[] args) {
			if (parameters.Length != args.Length) {
				return null;
			}
			object[] converted = new object[args.Length];
			for (int i = 0; i < args.Length; i++) {
				Type type = parameters[i].ParameterType;
				object arg = args[i];
				if (arg == null) {
					if (type.IsValueType) {
						return null;
					}
				} else if (!type.IsInstanceOfType(arg)) {
					if (!type.IsPrimitive || !(arg is IConvertible) || arg is string) {
						return null;
					}
					arg = System.Convert.ChangeType(arg, type);
				}
				converted[i] = arg;
			}
			return converted;
		}
	}

	public class AndroidJavaClass : AndroidJavaObject {
		private const BindingFlags Static = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static;

		public AndroidJavaClass(string className) : base(FindClass(className), null) {
		}

		public void CallStatic(string methodName, params object[] args) {
			Invoke(Static, methodName, args);
		}

		public T CallStatic<T>(string methodName, params object[] args) {
			return Convert<T>(Invoke(Static, methodName, args));
		}

		public T GetStatic<T>(string fieldName) {
			FieldInfo field = javaClass.GetField(fieldName, Static);
			if (field != null) {
				return Convert<T>(field.GetValue(null));
			}
			// Falling back to a static property is particular to this stub; Unity reads only Java
			// static fields.
			PropertyInfo property = javaClass.GetProperty(fieldName, Static);
			if (property == null) {
				throw new AndroidJavaException("java.lang.NoSuchFieldError: " + javaClass.FullName + "." + fieldName);
			}
			return Convert<T>(property.GetValue(null));
		}
	}

	// The game subclasses it with the Java interface's methods; the Java side calls them by name.
	public class AndroidJavaProxy {
		private readonly string javaInterfaceName;

		public AndroidJavaProxy(string javaInterface) {
			javaInterfaceName = javaInterface;
		}

		public virtual AndroidJavaObject Invoke(string methodName, object[] args) {
			object[] wrapped = new object[args.Length];
			for (int i = 0; i < args.Length; i++) {
				wrapped[i] = AndroidJavaObject.WrapValue(args[i]);
			}
			foreach (MethodInfo method in GetType().GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)) {
				if (method.Name != methodName) {
					continue;
				}
				object[] converted = AndroidJavaObject.Match(method.GetParameters(), wrapped);
				if (converted != null) {
					// A string or primitive result comes back as null here, since only wrapped
					// objects pass the cast, while Unity boxes such results into Java objects.
					return AndroidJavaObject.WrapValue(AndroidJavaObject.Run(method, this, converted)) as AndroidJavaObject;
				}
			}
			throw new AndroidJavaException("java.lang.NoSuchMethodError: " + javaInterfaceName + "." + methodName);
		}
	}
}
