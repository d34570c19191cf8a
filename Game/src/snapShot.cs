/*
 * One car frame: pose, controls and score. SerializedJSON writes each field under a short key as
 * an invariant-culture string, and FromJSON reads such a table back by the same keys, giving zero
 * for any field that is missing or unreadable.
 */
using UnityEngine;
using System.Collections;
using System.Globalization;

/// <summary>
/// One recorded frame of a car: where it was, how it was driven, and the score at that moment.
/// Serialized as a table of strings for the network and the AI replay files.
/// </summary>
public class snapShot
{
	public Vector3 position;
	public Quaternion rotation;
	public float motorSpeed;
	public float steer;
	public long score;

	public snapShot(Vector3 position, Quaternion rotation, float motorSpeed, float steer, long score)
	{
		this.position = position;
		this.rotation = rotation;
		this.motorSpeed = motorSpeed;
		this.steer = steer;
		this.score = score;
	}

	private static string FormatFloat(float value)
	{
		// "R" round-trips the float, so parsing the text gives back the same value; the invariant
		// culture keeps "." as the decimal separator on any machine locale.
		return value.ToString("R", CultureInfo.InvariantCulture);
	}

	private static float ReadFloat(Hashtable data, string key)
	{
		float value = 0f;
		// A missing key or text that fails to parse leaves 0f.
		object text = data[key];
		if (text != null)
			float.TryParse(text.ToString(), NumberStyles.Float, CultureInfo.InvariantCulture, out value);
		return value;
	}

	public Hashtable SerializedJSON()
	{
		Hashtable data = new Hashtable();
		data.Add("px", FormatFloat(position.x));
		data.Add("py", FormatFloat(position.y));
		data.Add("pz", FormatFloat(position.z));
		// All four quaternion components are kept rather than Euler angles, so FromJSON rebuilds
		// the rotation directly.
		data.Add("rx", FormatFloat(rotation.x));
		data.Add("ry", FormatFloat(rotation.y));
		data.Add("rz", FormatFloat(rotation.z));
		data.Add("rw", FormatFloat(rotation.w));
		data.Add("ms", FormatFloat(motorSpeed));
		data.Add("st", FormatFloat(steer));
		data.Add("sc", score.ToString(CultureInfo.InvariantCulture));
		return data;
	}

	public static snapShot FromJSON(Hashtable data)
	{
		// Like the floats, a missing or unparsable score reads as 0.
		long score = 0;
		if (data["sc"] != null)
			long.TryParse(data["sc"].ToString(), NumberStyles.Integer, CultureInfo.InvariantCulture, out score);
		return new snapShot(new Vector3(ReadFloat(data, "px"), ReadFloat(data, "py"), ReadFloat(data, "pz")),
			new Quaternion(ReadFloat(data, "rx"), ReadFloat(data, "ry"), ReadFloat(data, "rz"), ReadFloat(data, "rw")),
			ReadFloat(data, "ms"), ReadFloat(data, "st"), score);
	}
}
