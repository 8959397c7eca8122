/*
 * Plays a fixed, endlessly repeating demo sequence on an Animator: moving, three shots, three
 * hits, then death, before moving again. A single coroutine runs the cycle and can start in Awake
 * or by a call. Restarting stops the previous coroutine first, so only one loop sets the
 * parameters.
 */
using System.Collections;
using UnityEngine;

public class StickManAnim : MonoBehaviour
{
    [SerializeField] private Animator animatorRef;
    [SerializeField] private bool playOnAwake;
    private Coroutine _coroutine;

    /// <summary>
    /// animInterval separates the phases and shootTakeDamageInterval spaces the repeated triggers;
    /// with the defaults 2 and .5, one cycle waits 2+.5+.5+2+.5+.5+2+2 = 10 seconds.
    /// </summary>
    [SerializeField] private float animInterval = 2;
    [SerializeField] private float shootTakeDamageInterval = .5f;

    /// <summary>
    /// Hashes are computed once and shared by all instances; the strings must match the Animator's
    /// parameter names.
    /// </summary>
    private static int ShootTrigger = Animator.StringToHash("Shoot");
    private static int DeathTrigger = Animator.StringToHash("Death");
    private static int TakeDamageTrigger = Animator.StringToHash("TakeDamage");
    private static int IsMovingBool = Animator.StringToHash("IsMoving");

    private void Awake()
    {
        if (playOnAwake)
        {
            StartStickManAnimLoop();
        }
    }

    public void StartStickManAnimLoop()
    {
        // Without this stop, two loops would interleave their triggers on the same Animator.
        if (_coroutine != null)
        {
            StopCoroutine(_coroutine);
        }
        
        _coroutine = StartCoroutine(StickManAnimLoop());
    }

    private IEnumerator StickManAnimLoop()
    {
        // The loop never exits by itself; it ends only through StopCoroutine or when the
        // GameObject is deactivated or destroyed.
        while (true)
        {
            //Move:
            animatorRef.SetBool(IsMovingBool, true);
            
            yield return new WaitForSeconds(animInterval);
            
            //Shoot:
            animatorRef.SetTrigger(ShootTrigger);
            
            yield return new WaitForSeconds(shootTakeDamageInterval);
            
            //Shoot:
            animatorRef.SetTrigger(ShootTrigger);
            
            yield return new WaitForSeconds(shootTakeDamageInterval);

            //Shoot:
            animatorRef.SetTrigger(ShootTrigger);

            yield return new WaitForSeconds(animInterval);
            
            //Damage:
            animatorRef.SetTrigger(TakeDamageTrigger);
            
            yield return new WaitForSeconds(shootTakeDamageInterval);
            
            //Damage:
            animatorRef.SetTrigger(TakeDamageTrigger);
            
            yield return new WaitForSeconds(shootTakeDamageInterval);
            
            //Damage:
            animatorRef.SetTrigger(TakeDamageTrigger);
            
            yield return new WaitForSeconds(animInterval);
            
            //Death:
            animatorRef.SetBool(IsMovingBool, false);
            // IsMoving is cleared in the same frame so the death animation is not mixed with
            // movement.
            animatorRef.SetTrigger(DeathTrigger);

            yield return new WaitForSeconds(animInterval);

            animatorRef.SetBool(IsMovingBool, true);
        }
    }
}
