/*
 * Runs a looping offset animation on this object's transform. Each frame, three curves are sampled
 * at the cycle's normalized time and their values are added to the position, local Euler rotation
 * or local scale captured on enable. When a pass of length duration ends, the coroutine starts a
 * new pass. Disabling stops it and restores the captured value for the chosen mode.
 */
using System.Collections;
using UnityEngine;

public class AnimSimpleCycle : MonoBehaviour
{
	public enum AnimType
	{
		Translation,
		Rotation,
		Scale
	}

    public AnimType animType;

    [Space(10)]
    public AnimationCurve curveX = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 0));
    public AnimationCurve curveY = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 0));
    public AnimationCurve curveZ = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 0));

    [Space(10)]
    public float duration = 1;

    /// <summary>
    /// Re-captured on every enable, so offsets are relative to wherever the object is at that
    /// moment; position is world-space, while rotation and scale are local.
    /// </summary>
    Vector3 startScale, startRotation, startPosition;
    
	void OnEnable ()
	{
        startScale = transform.localScale;
        startRotation = transform.localRotation.eulerAngles;
        startPosition = transform.position;

        StartCoroutine (Cycle ());
	}

    void OnDisable ()
    {
        StopAllCoroutines ();
        if (animType == AnimType.Translation) transform.position = startPosition;
        if (animType == AnimType.Rotation) transform.localRotation = Quaternion.Euler(startRotation.x, startRotation.y, startRotation.z);
        if (animType == AnimType.Scale) transform.localScale = startScale;
    }

    IEnumerator Cycle()
    {
        var startT = Time.time;

        // With duration 2, after 1.5 s r is 0.75; the loop keeps going while r is at most 1.
        while (Time.time - startT <= duration) 
        {
            var r = (Time.time - startT) / duration;

            var vX = curveX.Evaluate(r);
            var vY = curveY.Evaluate(r);
            var vZ = curveZ.Evaluate(r);

            switch(animType)
            {
                case AnimType.Translation:
                    transform.position = new Vector3(startPosition.x + vX, startPosition.y + vY, startPosition.z + vZ);
                    break;
                
                case AnimType.Rotation:
                    // Curve values are added as degrees to the captured Euler angles.
                    transform.localRotation = Quaternion.Euler(startRotation.x + vX, startRotation.y + vY, startRotation.z + vZ);
                    break;
                
                case AnimType.Scale:
                    transform.localScale = new Vector3(startScale.x + vX, startScale.y + vY, startScale.z + vZ);
                    break;
            }

            yield return null;
        }

        // Each restart takes a fresh startT, so time drift from the frame that overshot duration
        // is dropped rather than carried into the next pass.
        if (enabled == true) 
			StartCoroutine (Cycle ());
    }

}
