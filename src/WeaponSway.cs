/*
 * Sways the object against mouse movement, clamping the offset to plus or minus maxAmount per axis
 * and easing toward it each frame, so it drifts back to its start when the mouse stops.
 */
using UnityEngine;

public class WeaponSway : MonoBehaviour
{
    public float amount;
    public float maxAmount;
    public float smoothAmount;

    Vector3 initialPosition;

    void Start()
    {
        initialPosition = transform.localPosition;
    }

    void Update()
    {
        float xMove = -Input.GetAxis("Mouse X") * amount;
        float yMove = -Input.GetAxis("Mouse Y") * amount;

        xMove = Mathf.Clamp(xMove, -maxAmount, maxAmount);
        yMove = Mathf.Clamp(yMove, -maxAmount, maxAmount);

        Vector3 finalPosition = new Vector3(xMove, yMove, 0);

        // With smoothAmount 6 at 60 fps, t is about 0.1, closing roughly a tenth of the gap each
        // frame.
        transform.localPosition = Vector3.Lerp(transform.localPosition, finalPosition + initialPosition, Time.deltaTime * smoothAmount);
    }




}
