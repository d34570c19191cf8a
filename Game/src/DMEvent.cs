/*
 * Carries an event type string and an optional payload; EventDispatcherManager finds listeners by
 * Type.
 */
using System;

public class DMEvent
{
    string name;

    public static string GAME_STARTED="Game_Started";
    public static string GAME_ENDED="Game_Ended";

    public DMEvent(string name)
    {
        this.name = name;
    }

    object data;

    public DMEvent(string type, object data)
    {
        name = type;
        this.data = data;
    }

    public string Type
    {
        get { return name; }
    }

    public object Data
    {
        get { return data; }
    }
}
