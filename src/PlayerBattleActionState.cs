/*
 * Handles the player's per-frame battle input, but only while the owner allows movement. A short
 * downward ray resets the jump count. Releasing the left mouse button or J starts an attack and
 * also asks TheGameManager to handle the current interaction. MoveHandle then sets velocity,
 * jumping, animator flags and facing, while two flags stop an attack from restarting and keep
 * movement from overwriting the attack animation.
 */
using CommonFramework.Runtime;
using UnityEngine;

public class PlayerBattleActionState : UnitBattleActionState
{
    private Player owner;
    private GameObject attackHitBox;
    private Rigidbody rb;
    /// <summary>
    /// Jumps used since the ray last touched Ground or Enemy. With jumpNumberLimit 1, only one jump
    /// is possible before landing again.
    /// </summary>
    private int jumpNumber;
    private int jumpNumberLimit=1;
    /// <summary>
    /// True during the 0.3 seconds of attack animation. While it is set, movement code leaves the
    /// animator flags alone.
    /// </summary>
    private bool onPlayAttackAnimation;
    /// <summary>
    /// True from the start of an attack until 1.3 seconds later, which blocks a new attack.
    /// </summary>
    private bool onAttack;
    
    public PlayerBattleActionState(Player owner,GameObject attackHitBox,Rigidbody rb)
    {
       this.rb = rb;
        this.owner = owner;
        this.attackHitBox = attackHitBox;
    }

    public override void OnStateEnter()
    {
    }

    public override void OnStateUpdate()
    {
        if (!owner.CheckCanMove())
        {
            return;
        }

        // The ray is 0.15 units long from the pivot, and a hit on any other tag leaves jumpNumber
        // unchanged.
        float jumpDistance = 0.15f;
        Debug.DrawRay(owner.transform.position,Vector3.down * jumpDistance);
        RaycastHit hit;
        if (Physics.Raycast(owner.transform.position,Vector3.down,out hit,jumpDistance))
        {
            if (hit.collider.CompareTag("Ground")||hit.collider.CompareTag("Enemy"))
            {
                jumpNumber = 0;
            }

            
        }
        
        if (Input.GetMouseButtonUp(0)||Input.GetKeyUp(KeyCode.J))
        {
            if (!onAttack)
            {
                AttackHandle();
                // This runs on the same key release as the attack, so one press both attacks and
                // interacts.
                MonoSingleton<TheGameManager>.Instance.InteractHandle(owner);
            }
            
        }
        
        MoveHandle();
    }

    public override void OnStateExit()
    {
    }

    private void AttackHandle()
    {
        attackHitBox.SetActive(true);
        owner.UnitAnimator.SetBool("DownMoveBool",false);
        owner.UnitAnimator.SetBool("UpMoveBool",false);
        owner.UnitAnimator.SetBool("RightMoveBool",false);
        owner.UnitAnimator.SetBool("JumpBool", false);
        owner.UnitAnimator.SetBool("AttackBool", true);
        onPlayAttackAnimation = true;
        onAttack = true;
        owner.StartCoroutine(AttackCallback());
        

    }

    private System.Collections.IEnumerator AttackCallback()
    {
        yield return new WaitForSeconds(0.3f);
        
        owner.UnitAnimator.SetBool("AttackBool",false);
        onPlayAttackAnimation = false;
        attackHitBox.SetActive(false);
        yield return new WaitForSeconds(1f);
        onAttack = false;
    }

    private void MoveHandle()
    {
        float move = Input.GetAxis("Horizontal");


        // Horizontal speed equals the axis value, from -1 to 1 units per second. Vertical speed is
        // kept, and assigning a Vector2 sets the z velocity to 0.
        rb.velocity = new Vector2(move, rb.velocity.y);
        if (Input.GetKeyDown(KeyCode.W) && jumpNumber < jumpNumberLimit)
        {
            jumpNumber++;
            // The jump sets the upward speed to 3 directly instead of adding force.
            rb.velocity = new Vector2(rb.velocity.x, 3f);
            if (!onPlayAttackAnimation)
            {


                owner.UnitAnimator.SetBool("DownMoveBool", false);
                owner.UnitAnimator.SetBool("UpMoveBool", false);
                owner.UnitAnimator.SetBool("RightMoveBool", false);
                owner.UnitAnimator.SetBool("JumpBool", true);
            }
        }


        // Both directions set RightMoveBool; facing comes from TurnBack.
        if (move > 0)
        {
            if (!onPlayAttackAnimation)
            {


                owner.UnitAnimator.SetBool("DownMoveBool", false);
                owner.UnitAnimator.SetBool("UpMoveBool", false);
                owner.UnitAnimator.SetBool("RightMoveBool", true);
                owner.UnitAnimator.SetBool("JumpBool", false);
            }
        }
        else if (move < 0)
        {
            if (!onPlayAttackAnimation)
            {


                owner.UnitAnimator.SetBool("DownMoveBool", false);
                owner.UnitAnimator.SetBool("UpMoveBool", false);
                owner.UnitAnimator.SetBool("RightMoveBool", true);
                owner.UnitAnimator.SetBool("JumpBool", false);
            }
        }
        else
        {
            if (!onPlayAttackAnimation)
            {


                owner.UnitAnimator.SetBool("DownMoveBool", false);
                owner.UnitAnimator.SetBool("UpMoveBool", false);
                owner.UnitAnimator.SetBool("RightMoveBool", false);
                owner.UnitAnimator.SetBool("JumpBool", false);
            }
        }

        TurnBack(owner.transform, move);
    }
    
    /// <summary>
    /// Positive x makes localScale.x positive and negative x makes it negative, the opposite of the
    /// enemy's TurnBack. A zero x keeps the current facing.
    /// </summary>
    private void TurnBack(Transform unit,float x)
    {
        float Minus(float num)
        {
            if (Mathf.Sign(num) >= 0)
            {
                num = -num;
            }

            return num;
        }

        //Turn over
        if (x>0)
        {
            unit.localScale = new Vector3(Mathf.Abs(unit.localScale.x), unit.localScale.y, unit.localScale.z);
        }
        else if (x<0)
        {
            unit.localScale = new Vector3(Minus(unit.localScale.x), unit.localScale.y, unit.localScale.z);
        }
    }
}
