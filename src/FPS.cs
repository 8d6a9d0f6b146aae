/*
 * Moves a CharacterController from keyboard input each frame and turns it from the mouse, with yaw
 * applied to this body and pitch to the child camera. Horizontal velocity is rebuilt every frame.
 * The vertical part carries over between frames, so jumps and gravity build up over time.
 * playerMoveMode is set to 0 when idle, 1 when a movement key is held and 2 when running. canMove
 * gates all input.
 */
using UnityEngine;

[RequireComponent(typeof(CharacterController))]
public class FPS : MonoBehaviour
{
    public float walkingSpeed = 7.5f;
    public float runningSpeed = 11.5f;
    public float jumpSpeed = 8.0f;
    public float gravity = 20.0f;
    public Camera playerCamera;
    public float lookSpeed = 2.0f;
    public float lookXLimit = 45.0f;
    public int playerMoveMode;

    /// <summary>
    /// Only the y of this vector survives from one frame to the next; x and z are overwritten each
    /// frame.
    /// </summary>
    Vector3 moveDirection = Vector3.zero;
    CharacterController characterController;
    [HideInInspector]
    public bool canMove = true;
    /// <summary>
    /// Accumulated camera pitch in degrees, kept within ±lookXLimit.
    /// </summary>
    float rotationX = 0;
    void Start()
    {
        characterController = GetComponent<CharacterController>();
        // Locking and hiding the cursor lets the mouse axes drive the view.
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;
    }

    void Update()
    {
        Vector3 forward = transform.TransformDirection(Vector3.forward);
        Vector3 right = transform.TransformDirection(Vector3.right);
        bool isRunning = Input.GetKey(KeyCode.LeftShift);

        if (canMove && (Input.GetKey(KeyCode.W) || Input.GetKey(KeyCode.S) || Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.D)))
        {
            playerMoveMode = 1;
        } else
        {
            playerMoveMode = 0;
        }

        // Upgrades mode 1 to 2 when Shift is held with a movement key; with Shift alone the mode
        // stays 0.
        if (canMove && Input.GetKey(KeyCode.LeftShift))
        {
            if (Input.GetKey(KeyCode.W) || Input.GetKey(KeyCode.S) || Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.D))
            {
                playerMoveMode = 2;
            }
        } 

        // Full forward axis gives 7.5 units/s walking or 11.5 running; curSpeedY is the sideways
        // counterpart.
        float curSpeedX = canMove ? (isRunning ? runningSpeed : walkingSpeed) * Input.GetAxis("Vertical") : 0;
        float curSpeedY = canMove ? (isRunning ? runningSpeed : walkingSpeed) * Input.GetAxis("Horizontal") : 0;
        // Saved before the next line replaces moveDirection with a flat vector.
        float movementDirectionY = moveDirection.y;
        moveDirection = (forward * curSpeedX) + (right * curSpeedY);

        if (Input.GetButton("Jump") && canMove && characterController.isGrounded)
        {
            moveDirection.y = jumpSpeed;
        }
        else
        {
            moveDirection.y = movementDirectionY;
        }

        // While grounded and not jumping, y keeps its last value, so the downward speed from a
        // fall persists. At 60 fps, gravity 20 removes about 0.33 per frame.
        if (!characterController.isGrounded)
        {
            moveDirection.y -= gravity * Time.deltaTime;
        }

        // Move expects a displacement, so velocity is scaled by frame time.
        characterController.Move(moveDirection * Time.deltaTime);

        if (canMove)
        {
            rotationX += -Input.GetAxis("Mouse Y") * lookSpeed;
            rotationX = Mathf.Clamp(rotationX, -lookXLimit, lookXLimit);
            playerCamera.transform.localRotation = Quaternion.Euler(rotationX, 0, 0);
            // Turning the body means the next frame's forward and right follow the view.
            transform.rotation *= Quaternion.Euler(0, Input.GetAxis("Mouse X") * lookSpeed, 0);
        }
    }
}
