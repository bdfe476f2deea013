/*
 * Runs repeating timers and per-frame callbacks from one persistent scene object. Static calls
 * such as Start and AddUpdateHandler find or create that object through instance, enable it, and
 * add items to static lists. Update runs the update handlers; FixedUpdate runs the fixed-step
 * handlers and advances each TimerObj against realtimeSinceStartup. Remove and the Remove*Handler
 * methods only queue items in a matching remove list. That list is drained after its callbacks
 * run, so a callback can unregister itself without changing the list mid-loop.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
///  时钟类
///  <example>
///  IceTimer.Start(1, 10, OnUpdate, OnComplete);
///  </example>
/// </summary>
public class IceTimer : MonoBehaviour {
	
	private static readonly List<TimerObj> _timers = new List<TimerObj> ();
	private static readonly List<System.Action> _handlers = new List<System.Action> ();
	private static readonly List<System.Action> _fixhandlers = new List<System.Action> ();
	private static readonly List<TimerObj> _removeTimers = new List<TimerObj> ();
	private static readonly List<System.Action> _removeHandlers = new List<System.Action> ();
	private static readonly List<System.Action> _removeFixhandlers = new List<System.Action> ();
	
	private static IceTimer _instance = null;
	
	private static float curTime = 0;
	
	public static TimerObj Start( float duration, int loops, System.Action onUpdate = null, System.Action onComplete = null, bool autoDispose = true )
	{
		if(!instance.enabled)
		{
			_instance.enabled = true;
		}
		
		TimerObj obj = new TimerObj( duration, loops, onUpdate, onComplete, autoDispose );
		
		_timers.Add( obj ); 
		
		_removeTimers.Remove ( obj );
		
		_instance.name = "IceTimer (" + _timers.Count + " timers)";		
		
		obj.Start();
		
		return obj;		
	}
	
	public static void Pause( TimerObj obj )
	{
		if(obj != null)
			obj.Pause();
	}
	
	public static void Resume( TimerObj obj )
	{
		if(obj != null)
			obj.Resume();
	}
	
	public static void Reset( TimerObj obj )
	{
		if(obj != null)
			obj.Reset();
	}
	
	/// <summary>
	/// Runs onComplete right after stopping further rounds; with autoDispose the timer is only
	/// queued for removal and leaves the list after the next FixedUpdate.
	/// </summary>
	public static void ForceComplete( TimerObj obj )
	{
		if(obj != null)
		{
			obj.Pause();
			if(obj.onComplete != null)
				obj.onComplete();
			
			if(obj.autoDispose)
				Destroy(obj);
		}
	}
	
	public static void Destroy( TimerObj obj )
	{
		if(obj != null)
			obj.Dispose();
	}
	
	/// <summary>
	/// The title count subtracts pending removals so it shows only timers still running.
	/// </summary>
	public static void Remove( TimerObj obj )
	{		
		if( _timers.Contains( obj ) )
			_removeTimers.Add( obj );
		
		if( _instance )
			_instance.name = "IceTimer (" + ( _timers.Count - _removeTimers.Count ) + " timers)";
	}
	
	/// <summary>
	/// Unlike Remove, this empties the lists at once, pending removals included.
	/// </summary>
	public static void DestroyAll()
	{		
		_timers.Clear();
		_removeTimers.Clear();
		
		_handlers.Clear();
		_removeHandlers.Clear();
		
		_fixhandlers.Clear();
		_removeFixhandlers.Clear();
		
		if( _instance )
			_instance.name = "IceTimer (0 timers)";
	}
	
	public static void ClearTimers()
	{
		_timers.Clear();
		_removeTimers.Clear();
		if( _instance )
			_instance.name = "IceTimer (0 timers)";
	}
	
	public static void ClearHandlers()
	{
		_handlers.Clear();
		_removeHandlers.Clear();
	}
	
	public static void ClearFixHandlers()
	{
		_fixhandlers.Clear();
		_removeFixhandlers.Clear();
	}
	
	public static void AddUpdateHandler(System.Action handler) 
	{		
		if(!instance.enabled)
		{
			_instance.enabled = true;
		}
		
		// An already registered handler is not re-added even if it is queued for removal, so it is
		// still dropped after the next Update.
		if(_handlers.Contains(handler))
			return;
		
		_handlers.Add(handler); 
		
		_removeHandlers.Remove(handler);		
	}
	
	public static void AddFixedUpdateHandler(System.Action handler) 
	{
		if(!instance.enabled)
		{
			_instance.enabled = true;
		}
		
		if(_fixhandlers.Contains(handler))
			return;
		
		_fixhandlers.Add(handler); 
		
		_removeFixhandlers.Remove(handler);
	}
	
	public static void RemoveUpdateHandler(System.Action handler) 
	{       
		if(_handlers.Contains(handler))
			_removeHandlers.Add(handler); 		
	}
	
	public static void RemoveFixedUpdateHandler(System.Action handler) 
	{       
		if(_fixhandlers.Contains(handler))
			_removeFixhandlers.Add(handler); 		
	}	

	/// <summary>
	/// Reuses an IceTimer already in the scene, otherwise creates one on a new GameObject kept
	/// across scene loads.
	/// </summary>
	private static IceTimer instance
	{
		get
		{
			if( !_instance )
			{
				// first we try to find an existing instance
				_instance = FindObjectOfType( typeof(IceTimer) ) as IceTimer;
			    
				//if there is no instance, we create a new game object with the singleton script attached
				if( !_instance )
				{
					GameObject g = new GameObject( "IceTimer" );
					
					_instance = g.AddComponent<IceTimer>();
					
					DontDestroyOnLoad( g );
				}
				
			}
			
			return _instance;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		int count = _handlers.Count;
		if(count>0)
		{	
			// The loop counts down from the starting count and rechecks the live count. Handlers
			// added during the loop therefore wait a frame, and a handler that clears the list
			// ends the loop instead of indexing past its end.
			for(int i = count-1; i>=0 && i < _handlers.Count; i--)
			{
				_handlers[i]();
			}
		}
		
		// A handler unregistered mid-loop by another handler still runs this frame, because
		// removals are applied only here.
		count = _removeHandlers.Count;
		if(count>0)
		{
			for(int i= count - 1; i>=0; i--)
			{
				_handlers.Remove(_removeHandlers[i]);
			}
			
			_removeHandlers.Clear();
		}
	}
	
	void FixedUpdate()
	{
		int count = _fixhandlers.Count;
		if(count>0)
		{	
			for(int i = count-1; i>=0 && i < _fixhandlers.Count; i--)
			{
				_fixhandlers[i]();
			}
		}
		
		count = _removeFixhandlers.Count;
		if(count>0)
		{
			for(int i= count - 1; i>=0; i--)
			{
				_fixhandlers.Remove(_removeFixhandlers[i]);
			}
			
			_removeFixhandlers.Clear();
		}		
		
		count = _timers.Count;		
		if(count>0)
		{
			curTime = Time.realtimeSinceStartup;
			for(int i = count-1; i>=0 && i < _timers.Count; i--)
			{
				_timers[i].Update(curTime);
			}
		}
		
		count = _removeTimers.Count;
		if(count>0)
		{
			for(int i= count - 1; i>=0; i--)
			{
				_timers.Remove(_removeTimers[i]);
			}
			_removeTimers.Clear();
		}
	}
	
	void OnApplicationQuit()
	{
		_instance = null;
		GameObject.Destroy(gameObject);
	}
	
	void OnDestroy()
	{
		_timers.Clear();
		_handlers.Clear();
		_fixhandlers.Clear();
		
		_removeTimers.Clear();
		_removeHandlers.Clear();
		_removeFixhandlers.Clear();
	}
}


public class TimerObj
{
	private float pauseDeltaTime = 0;
	private float startTime = 0;
	private bool started = false;
	
	public float Duration;
	public int Loops;	
	public int curRound = 0;
	
	public System.Action onUpdate = null;
	public System.Action onComplete = null;
	
	public bool autoDispose = true;
	
	public TimerObj( float duration, int loops, System.Action onUpdate = null, System.Action onComplete = null, bool autoDispose = true )
	{
		Duration = duration;
		Loops = loops;
		this.onUpdate = onUpdate;
		this.onComplete = onComplete;
		this.autoDispose = autoDispose;
	}

	/// <summary>
	/// Fires onUpdate each time Duration has passed since the last round while curRound is at most
	/// Loops; on the next call after that it stops and runs onComplete. With duration 2 and loops
	/// 3, onUpdate fires near 2, 4 and 6 seconds; loops 0 completes on the first call without any
	/// onUpdate. startTime takes the call's time, not the due time, so each step's lateness carries
	/// into later rounds.
	/// </summary>
	public void Update(float curTime)
	{
		if(started)
		{
			if(curRound <= Loops)
			{
				if(curTime - startTime >= Duration)
				{
					if(onUpdate != null)
						onUpdate();
					
					startTime = curTime;
					curRound++;					
				}
			}
			else
			{
				started = false;
				if(onComplete != null)
					onComplete();
				
				if(autoDispose)
					IceTimer.Destroy(this);
			}
		}		
	}
	
	public void Start()
	{
		startTime = Time.realtimeSinceStartup;
		started = true;
		curRound = 1;		
	}
	
	public void Pause()
	{
		if(started)
			pauseDeltaTime = Time.realtimeSinceStartup - startTime;
		started = false;
	}
	
	/// <summary>
	/// Backdates startTime by the saved elapsed time: paused 0.5 s into a round and resumed at 10
	/// s, a 2-second round fires at 11.5 s.
	/// </summary>
	public void Resume()
	{
		startTime = Time.realtimeSinceStartup - pauseDeltaTime;
		started = true;
	}
	
	/// <summary>
	/// Leaves the timer stopped; a later Resume counts a full round from that moment, since
	/// pauseDeltaTime is zero.
	/// </summary>
	public void Reset()
	{
		startTime = Time.realtimeSinceStartup;
		pauseDeltaTime = 0;
		curRound = 1;
		started = false;
	}
	
	/// <summary>
	/// Dropping the callbacks means a timer still awaiting removal calls nothing more.
	/// </summary>
	public void Dispose()
	{
		IceTimer.Remove(this);
		
		onUpdate = null;
		onComplete = null;
	}	
}
