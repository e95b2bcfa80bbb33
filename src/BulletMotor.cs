/*
 * Flies a transform from its start position to a target over a normalized time from 0 to 1. It
 * adds optional per-axis offset curves and a scale curve, and turns the transform to face the next
 * step. Bullet enables the motor after spawn, and when time reaches 1 the motor disables itself
 * and sends OnBulletMovingFinished.
 */
using UnityEngine;

public class BulletMotor : MonoBehaviour
{
    [HideInInspector]
    public float  speed = 1;
    
    public bool applyFlyScaleCurve = true;
    public AnimationCurve flyScaleCurve;
    
    public bool applyFlyCurveX = true;
    public AnimationCurve flyCurveX;
    
    public bool applyFlyCurveY = true;
    public AnimationCurve flyCurveY;
    
    public bool applyFlyCurveZ = true;
    public AnimationCurve flyCurveZ;
    
    Vector3 targetPos;
    Transform homingTarget;
    Transform myTransform;
    
    Vector3 startPos;
    float   elapedTime;
    
    bool initialized = false;
    
    public Transform HomingTarget 
    {
        set
        {
            this.homingTarget = value;
        }
        get
        {
            return this.homingTarget;
        }
    }
    
    public Vector3 TargetPos
    {
        set
        {
            this.targetPos = value;
        }
        get
        {
            // A homing target overrides the stored point and is read every step, so the path bends
            // toward a moving target.
            if (this.homingTarget)
            {
                return this.homingTarget.position;
            }
            
            return this.targetPos;
        }
    }
    
    void Start()
    {
        if (this.initialized == false)
        {
            this.Initialize();
        }
    }
    
    /// <summary>
    /// Pooled instances reinitialize on each spawn, because OnDespawned clears initialized and
    /// OnSpawned then resets the elapsed time and the homing target.
    /// </summary>
    void OnSpawned()
    {
        if (this.initialized == false)
        {
            this.Initialize();
        }
    }
    
    void Initialize()
    {
        this.enabled = false; // controlled by Bullet script
        
        this.initialized = true;
        this.elapedTime = 0;
        this.myTransform = this.transform;
        this.startPos = this.myTransform.position;
        
        this.HomingTarget = null;
    }
    
    void OnDespawned()
    {
        this.initialized = false;
    }

    void OnDestroy()
    {
        this.initialized = false;
    }
    
    void FixedUpdate()
    {        
        // The start point is captured on the first flying step, so it reflects where the bullet
        // was when the motor was enabled.
        if ( this.elapedTime == 0)
        {
            this.startPos = this.myTransform.position;
        }
    
        if ( this.elapedTime < 1 )
        {
            var tp = this.TargetPos;
            
            this.myTransform.position = Vector3.Lerp(this.startPos, tp, this.elapedTime);
            
            if (this.applyFlyCurveX)
                this.myTransform.position += Vector3.right * this.flyCurveX.Evaluate(this.elapedTime);
            if (this.applyFlyCurveY)
                this.myTransform.position += Vector3.up * this.flyCurveY.Evaluate(this.elapedTime);
            if (this.applyFlyCurveZ)
                this.myTransform.position += Vector3.forward * this.flyCurveZ.Evaluate(this.elapedTime);
                
            if (this.applyFlyScaleCurve)
                this.myTransform.localScale = Vector3.one * this.flyScaleCurve.Evaluate(this.elapedTime);

            // speed is flights per second. With a 0.02 s fixed step and speed 1, time advances
            // 0.02 per step and the flight takes 50 steps, while speed 2 halves that.
            this.elapedTime += Time.fixedDeltaTime*this.speed;
            this.elapedTime = Mathf.Clamp01(this.elapedTime);

            // The facing looks one step ahead along the same curved path. On the last step it is
            // skipped, so the bullet keeps its previous heading.
            if (this.elapedTime < 1)
            {            
                var newPos = Vector3.Lerp(this.startPos, tp, this.elapedTime);
                if (this.applyFlyCurveX)
                    newPos += Vector3.right * this.flyCurveX.Evaluate(this.elapedTime);
                if (this.applyFlyCurveY)
                    newPos += Vector3.up * this.flyCurveY.Evaluate(this.elapedTime);
                if (this.applyFlyCurveZ)
                    newPos += Vector3.forward * this.flyCurveZ.Evaluate(this.elapedTime);
                    
                this.myTransform.LookAt(newPos);
            }
        }
        else
        {
            this.enabled = false;
            this.SendMessage(GameMonoMessage.OnBulletMovingFinished.ToString(), SendMessageOptions.DontRequireReceiver);
        }
    }
}
