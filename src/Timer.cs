/*
 * Measures time since a start point in level time, leaving out paused spans, and offers a
 * repeating interval check. StartTimer records the start. pause and resume add each pause's length
 * to paused_seconds. The getters and Toggle recompute elapsed time only while the timer is started
 * and not paused; otherwise they return the last value they computed.
 */
using UnityEngine;

public class Timer : MonoBehaviour {

	private double start = -1;
	private double startTime = -1;
	private double seconds = -1;
	private double start_paused_seconds = -1;
	private double paused_seconds = -1 ;
  private float timeDelay;
  public bool isStarted = false;
  public bool isPaused = false;

	public void reset() {
    isStarted = false;
		start_paused_seconds = 0;
		paused_seconds = 0 ;

    isPaused = false;
		start = Time.timeSinceLevelLoad;
		startTime = 0;
	}

  public void Stop() {
    reset();
    isPaused = false;
    isStarted = false;
  }

  public void StartTimer() {
    // A second start while running is ignored, so the original start point is kept.
    if(isStarted) return;
    reset();
    startTime = 0;
    start = Time.timeSinceLevelLoad;

    isStarted = true;
    isPaused = false;
  }

  public void pause() {
    start_paused_seconds = Time.timeSinceLevelLoad;
    isPaused = true;
  }

  public void resume() {
    isPaused = false;
    // Adds the pause just ended. For example, a pause at 10 and a resume at 14 add 4, so later
    // elapsed values are 4 lower.
    paused_seconds += Time.timeSinceLevelLoad - start_paused_seconds;
  }

  public void SetTimeDuration(float t) {
    timeDelay = t;

  }

  public void Increment(float t) {
    // Moving start later shortens the elapsed time. A start beyond the current level time resets
    // the timer.
    start += t;
    if(start > Time.timeSinceLevelLoad) {
      reset();
    } 
  }

  public void Decrement(float t) {
    start -= t;
    if(start < 0) {
      reset() ;
    }
  }

  public int GetElapsedTime() {
    if(!isPaused && isStarted) {
      seconds = Time.timeSinceLevelLoad - start - paused_seconds;
      return (int)seconds;  
    }
    // While paused or not started, this returns the last computed value. Before any computation
    // that value is -1, and reset does not clear it.
    return (int)seconds;
  }

  public float GetElapsedSeconds() {
    if(!isPaused && isStarted) {
      seconds = Time.timeSinceLevelLoad - start - paused_seconds;
      return (float)seconds;  
    }
    return (float)seconds;
  }

  public bool Toggle() {
    if(!isPaused && isStarted) {
     seconds = Time.timeSinceLevelLoad - start - paused_seconds;
     // Fires once per timeDelay of elapsed time, measured from the last firing. With timeDelay 2,
     // calls at 1.5, 2.1, 3.9 and 4.2 return false, true, false and true, because startTime
     // becomes 2.1 after the second call.
     if(seconds - startTime >= timeDelay) {
       startTime = seconds;
       return true;
     }  
     return false;
    }
    return false;
  }

}
