/*
 * Controls the player each frame while idle. Each update returns early when the player can't move.
 * Otherwise it moves and animates the player from the raw axes, and on a left mouse or J release
 * it attacks and asks the game manager to interact. It then looks for a dead Enemy within 0.2 to
 * show the F prompt through UIManager. Pressing F then runs that unit's AfterDeathHandle and hides
 * the prompt.
 */
using CommonFramework.Runtime;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class PlayerIdleState : UnitIdleState
{
    private Player owner;
    /// <summary>
    /// Kept across frames and cleared only by InputCallback, which is why the distance is checked
    /// again after the search loop.
    /// </summary>
    private Unit closeDieUnit;
   

    private GameObject attackHitBox;
    private Action callback;
    private bool onAttack;
    public PlayerIdleState(Player owner,  GameObject attackHitBox, Action callback)
    {
        this.owner = owner;
        this.attackHitBox = attackHitBox;
        this.callback = callback;
    }

    public override void OnStateEnter()
    {
    }

    public override void OnStateUpdate()
    {
        // While movement is blocked, there is no movement, attack or dead-enemy check, and the
        // prompt's visibility stays as it was.
        if (!owner.CheckCanMove())
        {
            return;
        }

        MoveHandle();

        if (Input.GetMouseButtonUp(0) || Input.GetKeyUp(KeyCode.J))
        {
            AttackHandle();
            // Interaction fires on the same release as the attack.
            MonoSingleton<TheGameManager>.Instance.InteractHandle(owner);
        }
        CheckDeadEnemy();
    }

    public override void OnStateExit()
    {
    }

    private void CheckDeadEnemy()
    {
        if (MonoSingleton<UnitManager>.Instance.DieEnemyList.Count <= 0 || MonoSingleton<UnitManager>.Instance.DieEnemyList == null)
        {
            return;
        }

        // Only dead enemies closer than 0.2 qualify, and closestDistance shrinks to the nearest one
        // found. For example, with enemies at 0.15 and 0.05, the one at 0.05 wins.
        var promptRange = 0.2f;
        var closestDistance = promptRange;
        foreach (var item in MonoSingleton<UnitManager>.Instance.DieEnemyList)
        {
            // Dead units that aren't Enemy are skipped.
            var enemy = item as Enemy;
            if (enemy != null)
            {
                var distance = Vector3.Distance(owner.transform.position, enemy.transform.position);
                if (distance < closestDistance)
                {
                    closestDistance = distance;
                    closeDieUnit = item;
                }
            }
        }

        if (closeDieUnit == null)
        {
            MonoSingleton<UIManager>.Instance.CloseInputF();
            return;
        }

        // A unit kept from an earlier frame may now be out of range, for example 0.3 away after
        // the player walks off, so the prompt closes instead.
        var closeDistance = Vector3.Distance(owner.transform.position, closeDieUnit.transform.position);
        if (closeDistance < promptRange)
        {
            // Called every frame while in range, because ShowInputF both repositions the prompt
            // and checks for the F press.
            MonoSingleton<UIManager>.Instance.ShowInputF(closeDieUnit, InputCallback);
        }
        else
        {
            MonoSingleton<UIManager>.Instance.CloseInputF();
        }
        
    }

    void InputCallback(Unit dieUnit)
    {
        dieUnit.AfterDeathHandle();
        closeDieUnit = null;
        MonoSingleton<UIManager>.Instance.CloseInputF();
    }

    void MoveHandle()
    {
        float x = Input.GetAxisRaw("Horizontal");
        float y = Input.GetAxisRaw("Vertical");

        // Normalizing keeps diagonal speed equal to straight speed: input (1, 1) becomes about
        // (0.71, 0, 0.71). Vertical input drives world z.
        Vector3 direction = new Vector3(x, 0, y).normalized;

        // Horizontal input takes priority over vertical for the animation, and left and right
        // share RightMoveBool while TurnBack handles facing. While onAttack is set the bools are
        // left alone so the attack pose isn't overridden, but movement still applies.
        if (x > 0)
        {
            if (!onAttack)
            {
                owner.UnitAnimator.SetBool("DownMoveBool", false);
                owner.UnitAnimator.SetBool("UpMoveBool", false);
                owner.UnitAnimator.SetBool("RightMoveBool", true);
            }
        }
        else if (x < 0)
        {
            if (!onAttack)
            {
                owner.UnitAnimator.SetBool("DownMoveBool", false);
                owner.UnitAnimator.SetBool("UpMoveBool", false);
                owner.UnitAnimator.SetBool("RightMoveBool", true);
            }
        }
        else if (y > 0)
        {
            if (!onAttack)
            {
                owner.UnitAnimator.SetBool("DownMoveBool", false);
                owner.UnitAnimator.SetBool("RightMoveBool", false);
                owner.UnitAnimator.SetBool("UpMoveBool", true);
            }
        }
        else if (y < 0)
        {
            if (!onAttack)
            {
                owner.UnitAnimator.SetBool("UpMoveBool", false);
                owner.UnitAnimator.SetBool("RightMoveBool", false);
                owner.UnitAnimator.SetBool("DownMoveBool", true);
            }
        }
        else
        {
            if (!onAttack)
            {
                owner.UnitAnimator.SetBool("DownMoveBool", false);
                owner.UnitAnimator.SetBool("RightMoveBool", false);
                owner.UnitAnimator.SetBool("UpMoveBool", false);
            }
        }



        TurnBack(owner.transform, direction);
        // Moves at 1 world unit per second, scaled by frame time.
        owner.transform.position += direction * (1 * Time.deltaTime);
    }

    void TurnBack(Transform unit, Vector3 direction)
    {
        // Mathf.Sign returns 1 for zero, so zero or positive values are negated and negative ones
        // pass through: 2 becomes -2, and -2 stays -2.
        float Minus(float num)
        {
            if (Mathf.Sign(num) >= 0)
            {
                num = -num;
            }
            return num;
        }

        // An x of zero leaves the scale unchanged, so the last facing is kept when moving only
        // vertically or standing still.
        if (direction.x > 0)
        {
            unit.localScale = new Vector3(Mathf.Abs(unit.localScale.x), unit.localScale.y, unit.localScale.z);
        }
        else if (direction.x < 0)
        {
            unit.localScale = new Vector3(Minus(unit.localScale.x), unit.localScale.y, unit.localScale.z);
        }

    }

    void AttackHandle()
    {
        attackHitBox.SetActive(true);

        owner.UnitAnimator.SetBool("DownMoveBool", false);
        owner.UnitAnimator.SetBool("UpMoveBool", false);
        owner.UnitAnimator.SetBool("RightMoveBool", false);
        owner.UnitAnimator.SetBool("JumpBool", false);
        owner.UnitAnimator.SetBool("AttackBool", true);
        onAttack = true;
        // Runs on the owner because this state isn't a MonoBehaviour and can't host coroutines
        // itself.
        owner.StartCoroutine(AttackCallback());
    }

    IEnumerator AttackCallback()
    {
        // After 0.1 seconds the attack pose, the onAttack flag and the hit box are all reset.
        yield return new WaitForSeconds(0.1f);
        owner.UnitAnimator.SetBool("AttackBool", false);
        onAttack = false;
        attackHitBox.SetActive(false);
    }



}
