// Stand-in for Unity's Android Java bridge (AndroidJavaObject/AndroidJavaClass), just what the MOGA game-pad code
// needs to get an activity on this machine; no Java runs.

namespace UnityEngine
{
	/// <summary>A handle to a Java object; here an empty token.</summary>
	public class AndroidJavaObject
	{
		internal AndroidJavaObject()
		{
		}

		/// <summary>A static field of the Java class: a new handle when T is AndroidJavaObject, else default(T).</summary>
		public T GetStatic<T>(string fieldName)
		{
			if (typeof(T) == typeof(AndroidJavaObject))
			{
				return (T)(object)new AndroidJavaObject();
			}
			return default(T);
		}
	}

	/// <summary>A handle to a Java class, by its name.</summary>
	public class AndroidJavaClass : AndroidJavaObject
	{
		private string m_className;

		public AndroidJavaClass(string className)
		{
			m_className = className;
		}
	}
}
