using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A body of water: the trigger collider on this object is the water, its top edge the surface.
/// Bodies with a FloatingObject2D inside it are lifted by the part of their float box under the
/// surface, slowed by m_DragFactor and, when they ask for it, turned upright.
/// </summary>
public class Water2D : MonoBehaviour
{
    [Tooltip("水阻力")]
    public float m_DragFactor = 6;

    // How much of its tilt a floating body loses per second when m_FixRotation is set.
    const float fixRotationSpeed = 3f;

    Collider2D waterCollider;
    // A body with several colliders in the water is still floated once per step.
    HashSet<FloatingObject2D> floatedThisStep = new HashSet<FloatingObject2D>();

    void Awake()
    {
        waterCollider = GetComponent<Collider2D>();
    }

    void FixedUpdate()
    {
        floatedThisStep.Clear();
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        Float(other);
    }

    void OnTriggerStay2D(Collider2D other)
    {
        Float(other);
    }

    void Float(Collider2D other)
    {
        // The float box sits on the body the collider belongs to.
        Rigidbody2D body = other.attachedRigidbody;
        if (body == null)
            return;
        FloatingObject2D floating = body.GetComponent<FloatingObject2D>();
        if (floating == null || !floatedThisStep.Add(floating))
            return;

        float surfaceY = waterCollider.bounds.max.y;
        // The float box is m_Size around m_Center, lowered by the sink depth compensation.
        float boxBottomY = floating.CenterPosition.y - floating.m_SinikDepth - floating.m_Size.y * 0.5f;
        float submerged;
        if (floating.m_Size.y > 0)
            submerged = (surfaceY - boxBottomY) / floating.m_Size.y;
        else
            submerged = surfaceY > boxBottomY ? 1 : 0;
        if (submerged > 1)
            submerged = 1;
        if (submerged <= 0)
            return;

        // m_Density is the body's density against the water's: fully under water it is pushed up
        // by its weight divided by m_Density, so it settles with that share of its box under the
        // surface (0.5: half). A body without gravity gets no lift, only drag.
        float density = floating.m_Density > 0 ? floating.m_Density : 1;
        body.AddForce(-Physics2D.gravity * body.gravityScale * body.mass * submerged / density);

        // Drag as a share of the speed lost per second, e.g. 6 takes 12% off at a 0.02 s step.
        float keep = 1 - m_DragFactor * Time.fixedDeltaTime;
        if (keep < 0)
            keep = 0;
        body.velocity = body.velocity * keep;
        body.angularVelocity = body.angularVelocity * keep;

        if (floating.m_FixRotation)
        {
            float angleZ = floating.transform.eulerAngles.z;
            if (angleZ > 180)
                angleZ -= 360;
            float turn = fixRotationSpeed * Time.fixedDeltaTime;
            if (turn > 1)
                turn = 1;
            body.angularVelocity = 0;
            floating.transform.Rotate(0, 0, -angleZ * turn, Space.World);
        }
    }
}
