using UnityEngine;

/// <summary>
/// A hovercraft the police car can drive onto. While the car is on board, the car's taps steer the
/// hovercraft left or right (PoliceCar sets _MoveDirection), and the hovercraft carries the car.
/// </summary>
public class Hovercraft : MonoBehaviour
{
    public enum MoveDirection
    {
        None,
        Left,
        Right
    }

    MoveDirection m_MoveDirection;
    public MoveDirection _MoveDirection
    {
        get
        {
            return this.m_MoveDirection;
        }

        set
        {
            this.m_MoveDirection = value;
        }
    }

    public float speed = 3f;

    PoliceCar policeCar;
    // The car's colliders inside the trigger; it is on board while any of them is.
    int carCollidersInside;

    void FixedUpdate()
    {
        float direction = 0;
        if (_MoveDirection == MoveDirection.Left)
            direction = -1;
        else if (_MoveDirection == MoveDirection.Right)
            direction = 1;
        if (direction == 0)
            return;

        Vector3 step = new Vector3(direction * speed * Time.fixedDeltaTime, 0, 0);
        transform.position += step;
        // The car on board is carried the same distance, so it stays on the deck.
        if (policeCar != null)
            policeCar.transform.position += step;
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        // Only the car's own colliders count: the wheels are bodies of their own without a PoliceCar.
        PoliceCar car = PoliceCarOf(other);
        if (car == null)
            return;

        if (car != policeCar)
            carCollidersInside = 0;
        carCollidersInside++;
        policeCar = car;
        policeCar.onBoard = true;
        policeCar._hovercraft = this;
    }

    void OnTriggerExit2D(Collider2D other)
    {
        PoliceCar car = PoliceCarOf(other);
        if (car == null || car != policeCar)
            return;
        carCollidersInside--;
        if (carCollidersInside > 0)
            return;

        policeCar.onBoard = false;
        policeCar._hovercraft = null;
        policeCar = null;
        // The car can no longer lift its finger off the hovercraft, so it stops here.
        _MoveDirection = MoveDirection.None;
    }

    PoliceCar PoliceCarOf(Collider2D other)
    {
        if (other.tag != "Police" || other.attachedRigidbody == null)
            return null;
        return other.attachedRigidbody.GetComponent<PoliceCar>();
    }
}
