/*
 * Keeps a single dispatcher that maps event type strings to callback lists. dispatchEvent calls
 * the listeners for an event's Type synchronously, in the order they were added.
 */
using System;
using System.Collections.Generic;

class EventDispatcherManager
{
	private Dictionary<string, List<CallBack>> _propDictionary = new Dictionary<string, List<CallBack>>();	
	 
    private EventDispatcherManager()
    {
    }

    static EventDispatcherManager instance = null;
    /// <summary>
    /// Created lazily on first call; every caller shares the same dictionary afterwards.
    /// </summary>
    public static EventDispatcherManager GetInstance()
    {
        if (instance == null)
        {
            instance = new EventDispatcherManager();
        }

        return instance;
    }
	
    public void addEventListener(string key, CallBack func)
	{
		List<CallBack> funcList = null;
		
		if (_propDictionary.ContainsKey(key)) 
		{
			funcList = _propDictionary[key];
		}
		else
		{
			funcList = new List<CallBack>();			
			_propDictionary.Add(key, funcList);
		}
		// Duplicates are kept, so a callback added twice runs twice per dispatch.
		funcList.Add(func);
	}
	
    public bool removeEventListener(string key, CallBack func)
	{
		if (_propDictionary.ContainsKey(key)) 
		{
			List<CallBack> funcList = _propDictionary[key];
            // Removes one matching entry, and returns true whenever the key exists, even if func
            // was not listed; empty lists stay in the dictionary.
            funcList.Remove(func);
			return true;
		}
		return false;
	}
	  
    public bool dispatchEvent(DMEvent evt)
	{
		bool didCallback = false;
		
		string key = evt.Type;
		if(_propDictionary.ContainsKey(key)) 
		{
			List<CallBack> funcList = _propDictionary[key];
			
			// The loop runs over a copy, so a listener may add or remove callbacks for this key
			// during dispatch; the change takes effect from the next dispatch.
			foreach(CallBack func in funcList.ToArray())
			{
				func(evt);
			}
		
			// True means the key was registered, even if its list was empty.
			didCallback = true;
		}		
		return didCallback;
	}
}
