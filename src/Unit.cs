/*
 * Base behaviour for characters that steps a state machine each frame and handles trigger
 * contacts. Init sets up the movement flag, state machine, Rigidbody and Animator and hides the
 * attack hitbox. Entering a trigger either passes a hit to another living Unit or records which
 * door, dialog or photo frame is in reach, and leaving any trigger resets that record. Subclasses
 * override OnHit, OnDie and AfterDeathHandle.
 */
using UnityEngine;

public class Unit : MonoBehaviour
{
    public Animator UnitAnimator;
    public GameObject AttackHitBox;
    
    public Rigidbody rigidbody;
    
    public UnitData UnitData;
    
    public UnitState CurrentUnitState;
    
    protected StateMachine stateMachine;

    protected UnitIdleState unitIdleState;
    protected UnitBattleState unitBattleState;
    protected UnitMoveState unitActionState;
    protected UnitHitState unitHitState;
    protected UnitDieState unitDieState;
    protected UnitDestroyState unitDestroyState;

    public InteractType InteractType = InteractType.None;
    public int TriggerNumber;
    public PhotoFrameHandle PhotoFrameHandle;
    public DiaLogHandle DiaLogHandle;

    public bool IsDead;
    

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // stateMachine is only created in Init, so Init has to run before the first Update reaches
        // this call.
        stateMachine.OnMachineUpdate();
    }
    
    public virtual void Init() 
    {
        CanMove = true;
        IsDead = false;
    
        // Each Init call builds a new StateMachine; the state fields above are not assigned here.
        stateMachine = new StateMachine();
        rigidbody = GetComponent<Rigidbody>();
        // An Animator set in the inspector is kept; otherwise the one on this GameObject is used.
        if (UnitAnimator == null)
        {
            UnitAnimator = GetComponent<Animator>();
        }

        // The hitbox starts inactive; with no hitbox assigned this step is skipped.
        if (AttackHitBox != null)
        {
            AttackHitBox.SetActive(false);
        }
    }

    public virtual void OnHit(Unit attackUnit)
    {
    }

    public virtual void AfterDeathHandle()
    {
        
    }

    /// <summary>
    /// Defaults to false until Init sets it to true.
    /// </summary>
    private bool CanMove;
    public void FixMoveSwitch(bool canMove)
    {
        CanMove = canMove;
    }

    public bool CheckCanMove() => CanMove;

    public virtual void OnDie()
    {
        Destroy(gameObject);
        
    }


    public void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("HitBox"))
            return;
        
        // Checks the collider's own object, then its parent, so a child collider still finds its
        // Unit.
        var unit = other.transform.GetComponent<Unit>();
        if(unit == null && other.transform.parent != null)
            unit= other.transform.parent.GetComponent<Unit>();
            
        // A living other Unit takes the hit and the tag checks are skipped; self or a dead Unit
        // falls through to them.
        if (unit != null && unit != this && !unit.IsDead)
        {
            unit.OnHit(this);
            return;
        }

        if (other.CompareTag("Door"))
        {
            var door = other.GetComponent<DoorHandle>();
            if (door != null)
            {
                InteractType = InteractType.OpenDoor;
                TriggerNumber = door.DoorNumber;
            }
            return;
        }
        
        if (other.CompareTag("DiaLog"))
        {
            var diaLog = other.GetComponent<DiaLogHandle>();
            // Ignored while already in dialog mode, so the first dialog entered keeps its handle.
            if (diaLog != null && this.InteractType != InteractType.DiaLog)
            {
                InteractType = InteractType.DiaLog;
                DiaLogHandle = diaLog;
            }
            return;
        }
        
        if (other.CompareTag("PhotoFrame"))
        {
            // Once a frame is stored, later frames are ignored; trigger exit does not clear
            // PhotoFrameHandle.
            if(PhotoFrameHandle != null)
                return;
                
            var photo = other.GetComponent<PhotoFrameHandle>();
            if (photo != null)
            {
                InteractType = InteractType.LookPhotoFrame;
                PhotoFrameHandle = photo;
            }
            return;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        // Any exit resets the interaction, even from an unrelated collider; TriggerNumber and the
        // handles keep their values.
        InteractType = InteractType.None;
    }
}
