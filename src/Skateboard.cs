/*
 * Drives a physics skateboard from mouse or touch swipes: a press on the board that is then
 * released jumps when a wheel is grounded, or flips and spins the board when it is airborne, while
 * a swipe that starts off the board kicks it along the ground. Holding on the board steers it by
 * the horizontal screen offset. Update runs input, bail detection, audio and trick scoring each
 * frame, and FixedUpdate applies a balance force at the steer offset, carries any grind joint
 * along its rail and levels some boards. Collision callbacks count contacts, play impact sounds
 * and create a spring HingeJoint when two GrindSurface colliders touch. Ground queries raycast
 * straight down from boardCenter against levelMask, and tutorial steps found in the scene are
 * advanced by kicks, turns, ollies and airborne spin.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Skateboard : MonoBehaviour
{
    /// <summary>
    /// Speed cap along GroundForward: DoKick ignores a kick in the direction of travel once
    /// GroundVelocity.z exceeds it, and HandleInput clamps kick power to plus or minus this value.
    /// </summary>
    public float maxKickSpeed = 10;
    public bool drawDebugInfo = true;
    /// <summary>
    /// Indexed by the saved SelectedBoard value outside the Tutorial scene, so that index must fall
    /// within the array.
    /// </summary>
    public Material[] boardMaterials;
    public MeshRenderer skateboardMeshRenderer;
    /// <summary>
    /// Front wheels take the steer angle and back wheels its negative; the first wheel of each
    /// array also drives the airborne spinner sound.
    /// </summary>
    public WheelCollider[] frontWheels;
    public WheelCollider[] backWheels;
    /// <summary>
    /// Layers treated as ground by every downward raycast.
    /// </summary>
    public LayerMask levelMask;
    /// <summary>
    /// Layers hit by the press raycast; only a hit on layer 8 counts as pressing the board.
    /// </summary>
    public LayerMask boardMask;

    public Transform boardCenter;
    public Transform frontWheelPivot;
    public Transform backWheelPivot;

    public CameraSkateboardFollow cameraFollow;

    public Transform centerOfMass;

    /// <summary>
    /// Turns the steer angle into the local x offset where FixedUpdate pushes the board down.
    /// </summary>
    public float steerOffsetMultiplier = 0.5f;
    public float steerBalanceForceMultiplier = 1;

    public float steeringAmount = 15;
    public float kickAmount = 1;

    public float jumpAmount = 1;
    public float maxJumpForce = 10;

    /// <summary>
    /// Per-axis flip scale: x comes from the vertical swipe, and y or z from the horizontal swipe,
    /// depending on where the board was pressed.
    /// </summary>
    public Vector3 flipMultiplier = Vector3.one;
    public float trickMultiplier = 1;
    /// <summary>
    /// Extra multiplier on trick points for 0.5 s after each grind hit.
    /// </summary>
    public float grindMultiplier = 10;

    public AudioSource freeSpinnerFront, freespinnerBack, rolling, grinding, powerSliding;

    public AudioClip[] wheelHitSounds, boardHitSounds, grindHitSounds, jumpSounds;

    public const float longRaycastDistance = 100f;

    /// <summary>
    /// Screen position where the current press began; on release it is compared with the end point
    /// to measure the swipe.
    /// </summary>
    private Vector3 inputDownPos = Vector3.zero;
    /// <summary>
    /// Press point in board space; its z value chooses between a spin and a roll flip.
    /// </summary>
    private Vector3 inputBoardPos = Vector3.zero;
    private Vector3 steerForcePos = Vector3.zero;

    /// <summary>
    /// bailTime marks when the board began lying still and tilted, and it is reset to the current
    /// time whenever that stops being true.
    /// </summary>
    private bool isBailing = false;
    private float bailTime = 0;
    private bool inputDownOnBoard = false;
    private float inputDownTime = 0;

    /// <summary>
    /// Count of colliders touching now, raised on enter and lowered on exit.
    /// </summary>
    private int collisionCount;

    /// <summary>
    /// Exists only while grinding, and every grind check tests whether it is set.
    /// </summary>
    private HingeJoint grindJoint;
    /// <summary>
    /// Time.time of the last grind hit sound; scoring and bail checks treat the 0.5 s and 1 s after
    /// it as grinding.
    /// </summary>
    private float lastGrindHit;
    private Collider grindCollider;

    private Rigidbody body;

    private TrickUIManager trickUIManager;

    private int selectedBoardIndex;
    /// <summary>
    /// Saved each FixedUpdate; OnCollisionStay compares it with the rail's forward to pick the
    /// grind direction.
    /// </summary>
    private Vector3 lastBodyVelocity;

    /// <summary>
    /// Each step is null in scenes that lack it, so every use is guarded.
    /// </summary>
    private ForwardMovementStep tutForwardStep;
    private TurningStep tutTurningStep;
    private OllieStep tutOllieStep;
    private FlipTrickStep tutFlipTrickStep;

    public bool IsOverGround
    {
        get
        {
            Ray ray = new Ray(CenterOfBoard, Vector3.down);
            RaycastHit hit;
            if(Physics.Raycast(ray, out hit, longRaycastDistance, levelMask.value))
            {
                return true;
            }
            return false;
        }
    }

    public bool IsColliding
    {
        get
        {
            return collisionCount > 0;
        }
    }

    /// <summary>
    /// True if any wheel in either set touches ground; an empty set adds nothing.
    /// </summary>
    public bool IsAnyGrounded
    {
        get
        {
            if (IsAnyFrontGrounded)
                return true;
            if (IsAnyBackGrounded)
                return true;
            return false;
        }
    }

    public bool IsAnyFrontGrounded
    {
        get
        {
            foreach(WheelCollider wheel in frontWheels)
            {
                if (wheel.isGrounded)
                    return true;
            }
            return false;
        }
    }

    public bool IsAnyBackGrounded
    {
        get
        {
            foreach (WheelCollider wheel in backWheels)
            {
                if (wheel.isGrounded)
                    return true;
            }
            return false;
        }
    }

    /// <summary>
    /// Needs every wheel in both sets grounded; empty arrays count as grounded.
    /// </summary>
    public bool IsAllGrounded
    {
        get
        {
            if (!IsAllFrontGrounded)
                return false;
            if (!IsAllBackGrounded)
                return false;
            return true;
        }
    }

    public bool IsAllFrontGrounded
    {
        get
        {
            foreach (WheelCollider wheel in frontWheels)
            {
                if (!wheel.isGrounded)
                    return false;
            }
            return true;
        }
    }

    public bool IsAllBackGrounded
    {
        get
        {
            foreach (WheelCollider wheel in backWheels)
            {
                if (!wheel.isGrounded)
                    return false;
            }
            return true;
        }
    }

    public Vector3 CenterOfBoard
    {
        get
        {
            return boardCenter.position;
        }
    }
    

    /// <summary>
    /// right × ground normal gives the forward direction along the surface. With no ground below,
    /// the normal is zero, so this is zero too.
    /// </summary>
    public Vector3 GroundForward
    {
        get
        {
            return Vector3.Cross(transform.right, GroundNormal).normalized;
        }
    }

    /// <summary>
    /// Falls back to the board's own position when no ground lies below.
    /// </summary>
    public Vector3 GroundPosition
    {
        get
        {
            Ray ray = new Ray(CenterOfBoard, Vector3.down);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit, longRaycastDistance, levelMask.value))
            {
                return hit.point;
            }
            return transform.position;
        }
    }

    /// <summary>
    /// The zero vector when nothing lies below, which makes GroundForward and GroundVelocity zero
    /// as well.
    /// </summary>
    public Vector3 GroundNormal
    {
        get
        {
            Ray ray = new Ray(CenterOfBoard, Vector3.down);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit, longRaycastDistance, levelMask.value))
            {
                return hit.normal;
            }
            return Vector3.zero;
        }
    }

    /// <summary>
    /// The ray starts 0.1 above the transform, so the result is the height plus 0.1; with no ground
    /// within 1000 units it returns 0, which callers treat as being near the ground.
    /// </summary>
    public float GetGroundHeight()
    {
        RaycastHit hit;
        if(Physics.Raycast(transform.position + Vector3.up * 0.1f, Vector3.down, out hit, 1000, levelMask.value, QueryTriggerInteraction.Ignore))
        {
            return hit.distance;
        }
        return 0;
    }

    /// <summary>
    /// Rotates the velocity so that GroundForward maps to +z, making z the speed along the board
    /// and x the sideways slide; for example, rolling forward at 5 gives z = 5.
    /// </summary>
    public Vector3 GroundVelocity
    {
        get {
            Quaternion rot = Quaternion.FromToRotation(GroundForward, Vector3.forward);
            return rot * body.velocity;
        }
    }

    /// <summary>
    /// Acts only with a wheel grounded. A kick in the direction of travel is dropped above
    /// maxKickSpeed, and a kick against travel faster than 1 cancels the forward speed instead. For
    /// example, at z = -3 a +4 kick adds GroundForward × 3 as a velocity change and stops the
    /// board. In every other case an impulse of kickForce is added along GroundForward.
    /// </summary>
    public void DoKick(float kickForce)
    {
        if (!IsAnyGrounded)
            return;
        if (tutForwardStep)
        {
            // This runs before the speed checks, so kicks that are then dropped still advance the
            // tutorial.
            tutForwardStep.ProgressStep(Mathf.Abs(kickForce) * 0.1f);
        }
        if (kickForce > 0)
        {
            if (GroundVelocity.z > maxKickSpeed)
            {
                return;
            }
        }
        if (kickForce < 0)
        {
            if (GroundVelocity.z < -maxKickSpeed)
            {
                return;
            }
        }
        if(kickForce > 0)
        {
            if(GroundVelocity.z < -1)
            {
                body.AddForce(GroundForward * -GroundVelocity.z, ForceMode.VelocityChange);
                return;
            }
        }
        if(kickForce < 0)
        {
            if (GroundVelocity.z > 1)
            {
                body.AddForce(GroundForward * -GroundVelocity.z, ForceMode.VelocityChange);
                return;
            }
        }
        Vector3 kickVelocity = GroundForward * kickForce;
        // Board indices 2 and 5 kick 1.5 times harder.
        if(selectedBoardIndex == 2 || selectedBoardIndex == 5)
        {
            kickVelocity *= 1.5f;
        }
        body.AddForce(kickVelocity, ForceMode.Impulse);
    }

    /// <summary>
    /// The back wheels get the opposite angle so that both axles turn the board. For example, steer
    /// 6 with a multiplier of 0.5 puts the balance force 3 units to the local right.
    /// </summary>
    public void SetSteerAngle(float steer)
    {
        foreach (WheelCollider wheel in frontWheels)
        {
            wheel.steerAngle = steer;
        }
        foreach (WheelCollider wheel in backWheels)
        {
            wheel.steerAngle = -steer;
        }
        steerForcePos = new Vector3(steer * steerOffsetMultiplier, 0, 0);
    }

    /// <summary>
    /// The upward impulse of |jump| acts at local z = jump × 0.01, so a positive jump lifts
    /// slightly ahead of centre and a negative one behind it, pitching the board. 0.05 s later the
    /// spin is stopped with a slight overshoot. Boards 3 and 5 jump 1.5 times higher, and the sound
    /// plays at volume |jump|/10.
    /// </summary>
    public void DoJump(float jump)
    {
        if (tutOllieStep)
            tutOllieStep.ProgressStep(Mathf.Abs(jump) * 0.1f);
        if(selectedBoardIndex == 3 || selectedBoardIndex == 5)
        {
            jump *= 1.5f;
        }
        body.AddForceAtPosition(Vector3.up * Mathf.Abs(jump), transform.TransformPoint(new Vector3(0, 0, jump * 0.01f)), ForceMode.Impulse);
        StartCoroutine(DelayedStopTorque(1.05f, 0.05f));

        AudioSource.PlayClipAtPoint(jumpSounds[Random.Range(0, jumpSounds.Length)], transform.position, Mathf.Abs(jump) / 10);
    }

    public void DoFlip(Vector3 torque)
    {
        body.AddRelativeTorque(torque, ForceMode.Impulse);
    }

    /// <summary>
    /// A velocity change of -angularVelocity × multiplier: 1 stops the spin, 0.95 leaves 5% of it,
    /// and 1.05 reverses it slightly.
    /// </summary>
    public void StopTorque(float multiplier)
    {
        body.AddTorque(-body.angularVelocity * multiplier, ForceMode.VelocityChange);
    }

    /// <summary>
    /// Lifts the board 0.5 units and keeps only its yaw, setting it upright; the velocity is left
    /// as it is.
    /// </summary>
    public void ResetBoard()
    {
        transform.position += new Vector3(0, 0.5f, 0);
        transform.rotation = Quaternion.Euler(0, transform.rotation.eulerAngles.y, 0);
    }

    IEnumerator DelayedStopTorque(float multiplier, float delay)
    {
        yield return new WaitForSeconds(delay);
        StopTorque(multiplier);
    }

    IEnumerator DelayedForce(Vector3 force, Vector3 localPos, ForceMode forceMode, float delay)
    {
        yield return new WaitForSeconds(delay);
        body.AddForceAtPosition(force, transform.TransformPoint(localPos), forceMode);
    }

    void SpringForce(Vector3 forcePos, Vector3 springPos, float k, float friction, float desiredDist)
    {
        Vector3 dir = springPos - forcePos;
        Vector3 vel = body.GetRelativePointVelocity(forcePos);
        Vector3 netVel = -(vel);
        float dist = dir.magnitude;
        dir.Normalize();
        
        float veloLength = netVel.x * netVel.x + netVel.y * netVel.y + netVel.z * netVel.z;


        float force = -k * (dist - desiredDist) - friction * veloLength;

        dir *= force;
        dir *= -1;

        body.AddForceAtPosition(dir, forcePos, ForceMode.Force);
    }

    // Use this for initialization
    void Start()
    {
        // Only outside the Tutorial scene does the saved choice set the material and the per-board
        // handling keyed on selectedBoardIndex; in the tutorial the index stays 0.
        if (SceneManager.GetActiveScene().name != "Tutorial")
        {
            selectedBoardIndex = PlayerPrefs.GetInt("SelectedBoard", 0);
            skateboardMeshRenderer.material = boardMaterials[selectedBoardIndex];
        }

        tutForwardStep = FindObjectOfType<ForwardMovementStep>();
        tutTurningStep = FindObjectOfType<TurningStep>();
        tutOllieStep = FindObjectOfType<OllieStep>();
        tutFlipTrickStep = FindObjectOfType<FlipTrickStep>();

        trickUIManager = FindObjectOfType<TrickUIManager>();

        body = gameObject.GetComponent<Rigidbody>();
        // Places the rigidbody's centre of mass at the marker's local position.
        body.centerOfMass = centerOfMass.localPosition;
        
        foreach (WheelCollider wheel in backWheels)
        {
            wheel.motorTorque = 0.0001f;
        }
        foreach (WheelCollider wheel in frontWheels)
        {
            wheel.motorTorque = 0.0001f;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (drawDebugInfo)
            DrawDebugInfo();

        HandleInput();

        CheckBail();

        HandleSound();

        HandleTrickUpdate();

        // Ends a grind once the nearest point on the rail's bounds is 1 unit or more away. Unity
        // removes the joint after this frame, so its axis can still be read for the 1.5 impulse
        // along the rail, and layers 8 and 10 collide again.
        if (grindJoint && Vector3.Distance(grindCollider.ClosestPointOnBounds(transform.position), transform.position) >= 1)
        {
            Destroy(grindJoint);
            body.AddForce(grindJoint.axis * 1.5f, ForceMode.Impulse);

            grindJoint = null;

            Physics.IgnoreLayerCollision(8, 10, false);
        }
    }

    /// <summary>
    /// An airborne board has no contacts and is at least 0.3 high, and it earns (spin + 1) × height
    /// × trickMultiplier points per second, so a spin of 2 at height 1.5 earns 4.5. Lower than
    /// that, the trick lands if a wheel is grounded or the board is within about 75° of upright.
    /// Otherwise it bails only when at least 1 s has passed since the last grind hit and the speed
    /// is at most 1.
    /// </summary>
    private void HandleTrickUpdate()
    {
        // Tutorial flip progress uses the same airborne test and grows with spin × height × 0.05
        // per second.
        if (tutFlipTrickStep && collisionCount == 0)
        {
            float groundHeight = GetGroundHeight();
            if(groundHeight >= 0.3f)
            {
                tutFlipTrickStep.ProgressStep(body.angularVelocity.magnitude * groundHeight * 0.05f * Time.deltaTime);
            }
        }

        // Scoring needs a TrickUIManager in the scene, but the tutorial progress above does not.
        if (trickUIManager == null)
            return;
        

        // Grind points flow for 0.5 s after each grind hit; the test lastGrindHit ≥ 1 excludes its
        // initial value of 0.
        if(Time.time - lastGrindHit <= 0.5f && lastGrindHit >= 1)
        {
            trickUIManager.AddPoints(body.velocity.magnitude * trickMultiplier * grindMultiplier * Time.deltaTime);
        }

        if(collisionCount == 0)
        {
            float groundHeight = GetGroundHeight();
            if (groundHeight >= 0.3f)
            {
                //angular
                trickUIManager.AddPoints((body.angularVelocity.magnitude + 1) * groundHeight * trickMultiplier * Time.deltaTime);
            }
            else
            {
                if (IsAnyGrounded || Vector3.Dot(transform.up, Vector3.up) >= 0.25f)
                {
                    trickUIManager.LandTrick();

                }
                else
                {
                    if (Time.time - lastGrindHit >= 1)
                    {
                        if (body.velocity.magnitude <= 1)
                        {
                            trickUIManager.BailTrick();
                        }
                    }
                }
            }
        }else
        {
            float groundHeight = GetGroundHeight();
            if (groundHeight <= 0.3f)
            {
                if (IsAnyGrounded || Vector3.Dot(transform.up, Vector3.up) >= 0.25f)
                {
                    trickUIManager.LandTrick();
                }
                else
                {
                    if (Time.time - lastGrindHit >= 1)
                    {
                        if (body.velocity.magnitude <= 1)
                        {
                            trickUIManager.BailTrick();
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// When paused, every loop is muted. When grounded, the rolling and sliding volumes are 0.1 ×
    /// forward and sideways speed, reaching full volume at 10, and the slide pitch rises from 0.75
    /// to 1 with the rolling volume.
    /// </summary>
    private void HandleSound()
    {
        if(Time.timeScale == 0)
        {
            rolling.volume = 0;
            powerSliding.volume = 0;
            freeSpinnerFront.volume = 0;
            freespinnerBack.volume = 0;
            grinding.volume = 0;
        }
        else
        {
            if (IsAnyGrounded)
            {
                rolling.volume = Mathf.Abs(GroundVelocity.z) * 0.1f;
                powerSliding.volume = Mathf.Abs(GroundVelocity.x) * 0.1f;
                powerSliding.pitch = Mathf.Lerp(0.75f, 1f, rolling.volume);
                freespinnerBack.volume = 0;
                freeSpinnerFront.volume = 0;
            }
            else
            {
                // When airborne, the volume is 0.025 plus |rpm|/15000, with rpm clamped to ±15000.
                freeSpinnerFront.volume = 0.025f + (Mathf.Abs(Mathf.Clamp(frontWheels[0].rpm, -15000, 15000)) / 15000);
                freespinnerBack.volume = 0.025f + (Mathf.Abs(Mathf.Clamp(backWheels[0].rpm, -15000, 15000)) / 15000);
                powerSliding.volume = 0;
                rolling.volume = 0;
            }

            if (grindJoint)
            {
                // The grind loop fades toward full volume or silence at a rate of 5 per second.
                grinding.volume = Mathf.Lerp(grinding.volume, 1, Time.deltaTime * 5);
            }
            else
            {
                grinding.volume = Mathf.Lerp(grinding.volume, 0, Time.deltaTime * 5);
            }
        }
    }

    /// <summary>
    /// A bail needs contact, a speed under 0.5 and a tilt of more than 45° from upright, all held
    /// for more than 1 s. The board is then reset and the trick is bailed. Any frame that breaks
    /// one of these conditions restarts the timer.
    /// </summary>
    private void CheckBail()
    {
        if (IsColliding)
        {
            if(body.velocity.magnitude < 0.5f && Vector3.Angle(Vector3.up, transform.up) > 45)
            {
                if(!isBailing)
                {
                    bailTime = Time.time;
                    isBailing = true;
                }
                if(Time.time - bailTime > 1)
                {
                    ResetBoard();

                    if(trickUIManager)
                        trickUIManager.BailTrick();
                }
            }
            else
            {
                isBailing = false;
                bailTime = Time.time;
            }
        }
        else
        {
            isBailing = false;
            bailTime = Time.time;
        }
    }

    /// <summary>
    /// A press records its time and screen point, records whether it hit the board and where, and
    /// cuts the spin to 5%. Holding on the board while grounded steers it. On release, the swipe
    /// becomes a jump, a flip or a kick.
    /// </summary>
    private void HandleInput()
    {
        //On Input Went Down
        if (Input.GetMouseButtonDown(0))
        {
            Vector3 mousePos = Input.mousePosition;

            inputDownTime = Time.time;

            Ray ray = Camera.main.ScreenPointToRay(mousePos);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit, longRaycastDistance, boardMask.value))
            {
                if (hit.transform.gameObject.layer == 8)
                {
                    inputDownOnBoard = true;
                    inputBoardPos = transform.InverseTransformPoint(hit.point);
                }
                else
                {
                    inputDownOnBoard = false;
                }
            }
            else
            {
                inputDownOnBoard = false;
            }

            StopTorque(0.95f);

            inputDownPos = mousePos;
        }

        //Input is held down
        if (Input.GetMouseButton(0))
        {
            if (IsAnyGrounded && inputDownOnBoard)
            {
                Vector3 boardScreenPos = Camera.main.WorldToViewportPoint(transform.position);
                Vector3 mouseScreenPos = Camera.main.ScreenToViewportPoint(Input.mousePosition);

                float xDif = mouseScreenPos.x - boardScreenPos.x;

                // The offset is mirrored when the camera follows from behind.
                if (cameraFollow.followBehind)
                    xDif *= -1;

                if(tutTurningStep)
                {
                    tutTurningStep.ProgressStep(Mathf.Abs(xDif) * 1 * Time.deltaTime);
                }

                // Viewport offsets of 0.025 or less are a dead zone that straightens the wheels.
                if (Mathf.Abs(xDif) > 0.025f)
                {
                    SetSteerAngle(xDif * steeringAmount);
                    // When nearly stopped, the board is also yawed directly; for example, xDif 0.1
                    // × steering 15 × 25 gives 37.5 degrees per second.
                    if(GroundVelocity.magnitude <= 0.01f)
                    {
                        transform.Rotate(Vector3.up, xDif * steeringAmount * (cameraFollow.followBehind ? -1 : 1) * 25 * Time.deltaTime);
                    }
                }
                else
                {
                    SetSteerAngle(0);
                }
            }
            else
            {
                SetSteerAngle(0);
            }
        }
        else
        {
            SetSteerAngle(0);
        }

        //On Input Up
        if (Input.GetMouseButtonUp(0))
        {
            Vector3 mousePos = Input.mousePosition;

            Vector3 mousePosScreen = Camera.main.ScreenToViewportPoint(mousePos);
            Vector3 inputDownPosScreen = Camera.main.ScreenToViewportPoint(inputDownPos);

            // Start minus end, in viewport units, so a downward swipe gives a positive y.
            Vector3 difference = inputDownPosScreen - mousePosScreen;

            // On portrait screens the swipe is scaled by 2.5.
            if(Screen.width < Screen.height)
            {
                difference *= 2.5f;
            }

            if (inputDownOnBoard)
            {
                if (IsAnyGrounded)
                {
                    // The swipe is divided by its duration plus 0.1 s, which rewards fast swipes:
                    // 0.3 in 0.2 s gives 1.0 before jumpAmount and the clamp are applied.
                    float jumpAmount = difference.y;
                    if (cameraFollow.followBehind)
                        jumpAmount *= -1;

                    //Speed boost from swiping up
                    jumpAmount /= Time.time - inputDownTime + 0.1f;

                    //Jump amount multiplier
                    jumpAmount *= this.jumpAmount;
                    jumpAmount = Mathf.Clamp(jumpAmount, -maxJumpForce, maxJumpForce);
                    //Jump
                    DoJump(jumpAmount);
                }
                else
                {
                    Vector3 flipSpeed = Vector3.zero;
                    // Flips use the same speed scaling. A vertical swipe pitches the board about
                    // local x. A horizontal swipe yaws it about y if the press was more than 0.2
                    // from centre along the board's length, and otherwise rolls it about z.
                    Vector3 difFlipPower = difference / (Time.time - inputDownTime + 0.1f);

                    if (!cameraFollow.followBehind)
                        difFlipPower *= -1;

                    flipSpeed.x = difFlipPower.y * flipMultiplier.x;
                    if (Mathf.Abs(inputBoardPos.z) > 0.2f)
                    {
                        flipSpeed.y = difFlipPower.x * flipMultiplier.y;
                    }
                    else
                    {
                        flipSpeed.z = difFlipPower.x * -1 * flipMultiplier.z;
                    }
                    //Backflip/Frontflip
                    DoFlip(flipSpeed);
                }
            }
            else
            {

                // The kick is scaled the same way and clamped to ±maxKickSpeed before DoKick runs
                // its own speed checks.
                float kickPower = difference.y;
                if (cameraFollow.followBehind)
                    kickPower *= -1;

                //Speed boost from swiping up
                kickPower /= Time.time - inputDownTime + 0.1f;

                //Kick amount multiplier
                kickPower *= kickAmount;

                kickPower = Mathf.Clamp(kickPower, -maxKickSpeed, maxKickSpeed);
                //Kick
                DoKick(kickPower);
            }
        }
    }

    private void FixedUpdate()
    {
        // Pushes down at the steer offset with forward speed × offset length, which tilts the
        // board toward the turn; the force is zero when going straight or standing still.
        body.AddForceAtPosition(Vector3.down * steerBalanceForceMultiplier * Mathf.Abs(GroundVelocity.z) * steerForcePos.magnitude, transform.TransformPoint(steerForcePos));

        lastBodyVelocity = body.velocity;

        if (grindJoint)
        {
            // Moves the world anchor along the rail at 5 units per second, which carries the board
            // with it.
            grindJoint.connectedAnchor += grindJoint.axis * 5 * Time.fixedDeltaTime;
            // Ends the grind when the speed drops below 0.5 or the axis is near zero, with the
            // same cleanup as in Update.
            if (body.velocity.magnitude < 0.5f || grindJoint.axis.magnitude <= 0.1f){
                Destroy(grindJoint);
                body.AddForce(grindJoint.axis * 1.5f, ForceMode.Impulse);

                grindJoint = null;

                Physics.IgnoreLayerCollision(8, 10, false);
            }
        }

        // Boards 1 and 5 right themselves: when tilted more than 10°, they are slerped a step
        // toward the same yaw with their up aligned to world up.
        if(selectedBoardIndex == 1 || selectedBoardIndex == 5)
        {
            Vector3 myNormal = transform.up;
            Quaternion myRot = Quaternion.FromToRotation(myNormal, Vector3.up) * body.rotation;

            float diff = Quaternion.Angle(body.rotation, myRot);
            if(diff > 10f)
                body.MoveRotation(Quaternion.Slerp(body.rotation, myRot, Time.deltaTime));
        }
    }

    private void DrawDebugInfo()
    {
        // Editor only: a white line down to the ground, a blue line forward scaled by forward
        // speed, and a yellow ray up from the steer force point.
        if (!Application.isEditor)
            return;

        Debug.DrawLine(CenterOfBoard, GroundPosition, Color.white);

        Debug.DrawLine(GroundPosition, GroundPosition + GroundForward * GroundVelocity.z, Color.blue);

        Debug.DrawRay(transform.TransformPoint(steerForcePos), Vector3.up, Color.yellow);
    }

    private void OnCollisionEnter(Collision collision)
    {
        collisionCount++;

        // Impact volume is 0.1 × relative speed, so a hit at 5 units/s plays at 0.5; the cast
        // decides between wheel and board clips.
        float collisionStrength = collision.relativeVelocity.magnitude;

        if (collisionStrength > 0.05f)
        {
            if ((collision.contacts[0].thisCollider as WheelCollider) != null)
            {
                AudioSource.PlayClipAtPoint(wheelHitSounds[Random.Range(0, wheelHitSounds.Length)], collision.contacts[0].point, collisionStrength * 0.1f);
            }
            else
            {
                AudioSource.PlayClipAtPoint(boardHitSounds[Random.Range(0, boardHitSounds.Length)], collision.contacts[0].point, collisionStrength * 0.1f);
            }
        }
    }

    void OnCollisionStay(Collision collision)
    {
        // Grinding needs own plus relative speed above 0.5 and a contact where both colliders are
        // tagged GrindSurface. While no joint exists, the hit sound and the lastGrindHit stamp
        // repeat at most every 0.5 s.
        if (body.velocity.magnitude + collision.relativeVelocity.magnitude > 0.5f)
        {
            foreach (ContactPoint cp in collision.contacts)
            {
                if(cp.thisCollider.tag == "GrindSurface" && cp.otherCollider.tag == "GrindSurface")
                {
                    if (!grindJoint && Time.time - lastGrindHit > 0.5f)
                    {
                        AudioSource.PlayClipAtPoint(grindHitSounds[Random.Range(0, grindHitSounds.Length)], transform.position, 1f);
                        lastGrindHit = Time.time;
                    }

                    //If grinding
                    if (!grindJoint)
                    {
                        //Apply Spring to Board for grinding
                        float groundNormDot = Vector3.Dot(transform.up, Vector3.up);
                        
                        // The joint forms only within about 41° of upright or of upside down.
                        if(groundNormDot > 0.75f || groundNormDot < -0.75f)
                        {
                            grindJoint = gameObject.AddComponent<HingeJoint>();
                            // The anchor is the contact point on the board, and the connected
                            // anchor is a world point 0.2 out along the contact normal, because no
                            // connected body is set.
                            grindJoint.anchor = transform.InverseTransformPoint(cp.point);
                            grindJoint.connectedAnchor = cp.point + cp.normal * 0.2f;
                            // The axis follows the rail's forward or its reverse, whichever
                            // matches the last travel direction.
                            float alongRail = Vector3.Dot(lastBodyVelocity.normalized, collision.transform.forward);
                            if (alongRail > 0)
                            {
                                grindJoint.axis = collision.transform.forward;
                            }
                            else
                            {
                                grindJoint.axis = -collision.transform.forward;
                            }
                            // Keeps the world anchor that FixedUpdate moves; a force or torque
                            // above 50 breaks the joint.
                            grindJoint.autoConfigureConnectedAnchor = false;
                            grindJoint.breakForce = 50;
                            grindJoint.breakTorque = 50;
                            grindJoint.useSpring = true;
                            JointSpring spring = new JointSpring();
                            spring.spring = 10;
                            spring.damper = 1;
                            spring.targetPosition = 0;
                            grindJoint.spring = spring;

                            grindCollider = collision.collider;
                            // Collisions between layers 8 and 10 are switched off while the joint
                            // holds.
                            Physics.IgnoreLayerCollision(8, 10, true);
                        }
                    }
                }
            }
        }
    }

    private void OnJointBreak(float force)
    {
        // Unity destroys a broken joint, so grindJoint then tests false, and here only the layer
        // collisions are restored.
        Physics.IgnoreLayerCollision(8, 10, false);
    }

    private void OnCollisionExit(Collision collision)
    {
        collisionCount--;
    }
}
