/*
 * Tilts the object from the device accelerometer. Each frame, the sign of the x and y acceleration
 * picks a direction, and yaw and pitch step toward it. The local rotation is then clamped to the
 * configured ranges and roll is set to zero. ClampAngle handles the 0–360 wrap of Euler angles.
 */
using UnityEngine;

public class CubeController : MonoBehaviour
{

    public float rotationSpeed;
    int dirX;
    int dirY;

    public float minRotationX = -45;
    public float maxRotationX = 45;

    public float minRotationY = -45;
    public float maxRotationY = 45;

    void Update()
    {
        float accelX = Input.acceleration.x;
        float accelY = Input.acceleration.y;

        if (accelX < 0)
        {
            dirX = -1;
        }
        else if (accelX > 0)
        {
            dirX = 1;
        }
        else
        {
            dirX = 0;
        }

        if (accelY < 0)
        {
            dirY = -1;
        }
        else if (accelY > 0)
        {
            dirY = 1;
        }
        else
        {
            dirY = 0;
        }

        Vector3 eulerVector = transform.eulerAngles;
        // The target is only 1 degree away, so each frame moves by the smaller of rotationSpeed
        // times deltaTime and 1 degree. Negative x acceleration increases yaw.
        eulerVector.y = Mathf.MoveTowards(eulerVector.y, eulerVector.y - dirX, rotationSpeed * Time.deltaTime);
        eulerVector.x = Mathf.MoveTowards(eulerVector.x, eulerVector.x + dirY, rotationSpeed * Time.deltaTime);
        transform.eulerAngles = eulerVector;

        // Clamping x  rotation
        Vector3 currentRotation = transform.localRotation.eulerAngles;

        // Yaw is limited by the X range and pitch by the Y range, matching the acceleration axis
        // that drives each one.
        currentRotation.y = ClampAngle(currentRotation.y, minRotationX, maxRotationX);

        currentRotation.x = ClampAngle(currentRotation.x, minRotationY, maxRotationY);

        currentRotation.z = 0;
        transform.localRotation = Quaternion.Euler(currentRotation);
    }

    private static float ClampAngle(float angle, float min, float max)
    {
        // Euler angles arrive in 0–360, so for a range such as -45..45 an angle of 350 becomes -10
        // and is kept. An angle of 200 becomes -160, which is still outside, so it snaps to the
        // nearer limit: -45, at a distance of 115, against 45, at 155.
        if (min < 0 && max > 0 && (angle > max || angle < min))
        {
            angle -= 360;
            if (angle > max || angle < min)
            {
                if (Mathf.Abs(Mathf.DeltaAngle(angle, min)) < Mathf.Abs(Mathf.DeltaAngle(angle, max)))
                    return min;
                return max;
            }
        }
        else if (min > 0 && (angle > max || angle < min))
        {
            angle += 360;
            if (angle > max || angle < min)
            {
                if (Mathf.Abs(Mathf.DeltaAngle(angle, min)) < Mathf.Abs(Mathf.DeltaAngle(angle, max)))
                    return min;
                return max;
            }
        }

        if (angle < min)
            return min;
        if (angle > max)
            return max;
        return angle;
    }
}
