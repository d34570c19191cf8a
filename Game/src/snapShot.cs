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

	private static string F(float value)
	{
		return value.ToString("R", CultureInfo.InvariantCulture);
	}

	private static float P(Hashtable data, string key)
	{
		float value = 0f;
		object text = data[key];
		if (text != null)
			float.TryParse(text.ToString(), NumberStyles.Float, CultureInfo.InvariantCulture, out value);
		return value;
	}

	public Hashtable SerializedJSON()
	{
		Hashtable data = new Hashtable();
		data.Add("px", F(position.x));
		data.Add("py", F(position.y));
		data.Add("pz", F(position.z));
		data.Add("rx", F(rotation.x));
		data.Add("ry", F(rotation.y));
		data.Add("rz", F(rotation.z));
		data.Add("rw", F(rotation.w));
		data.Add("ms", F(motorSpeed));
		data.Add("st", F(steer));
		data.Add("sc", score.ToString(CultureInfo.InvariantCulture));
		return data;
	}

	public static snapShot FromJSON(Hashtable data)
	{
		long score = 0;
		if (data["sc"] != null)
			long.TryParse(data["sc"].ToString(), NumberStyles.Integer, CultureInfo.InvariantCulture, out score);
		return new snapShot(new Vector3(P(data, "px"), P(data, "py"), P(data, "pz")),
			new Quaternion(P(data, "rx"), P(data, "ry"), P(data, "rz"), P(data, "rw")),
			P(data, "ms"), P(data, "st"), score);
	}
}
