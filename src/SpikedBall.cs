/*
 * A spiked ball on a chain that spins around this object. Start stacks the chain links 0.6 units
 * apart upward from the pivot, places the ball 0.57 above the last step, and picks the spin
 * direction that Rotate applies.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpikedBall : GameObjectRotation
{
    [SerializeField] private List<Transform> chains;
    [SerializeField] private Transform spikedBallOb;
    [SerializeField] private bool isRight;

    private int direction = 1;

    private void Start()
    {
        float currentPosY = 0;
        for (int i = 0; i < chains.Count; i++)
        {
            // With 3 links, they sit at 0, 0.6 and 1.2, and the ball at 1.8 + 0.57 = 2.37 above
            // the pivot.
            chains[i].position = transform.position + new Vector3(0f, currentPosY, 0f);
            currentPosY += 0.6f;
        }

        spikedBallOb.position = transform.position + new Vector3(0, currentPosY + 0.57f, 0);

        direction = isRight ? -1 : 1;
    }

    protected override void Rotate() 
    {
        // speed comes from the base class. isRight sets direction to -1, which reverses the angle
        // step.
        transform.Rotate(0f, 0f, Time.fixedDeltaTime * speed * direction);
    }
}
