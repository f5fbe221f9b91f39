using UnityEngine;

public class ArtifactCtrl : MonoBehaviour {
    private Animator animator;
    void Start()
    {
        animator = GetComponentInChildren<Animator>();
    }

    void Update()
    {
        // If no animator existed at Start, the lookup is retried each frame and input is ignored
        // until one is found.
        if (animator == null)
        {
            animator = GetComponentInChildren<Animator>();
            return;
        }

        if (Input.GetKeyDown(KeyCode.I))
        {
            animator.SetBool("IsAttack", false);
            animator.SetBool("IsSkill", false);
        }
        if (Input.GetKeyDown(KeyCode.A))
        {
            animator.SetBool("IsAttack",true);
        }
        if (Input.GetKeyDown(KeyCode.S))
        {
            animator.SetBool("IsSkill",true);
        }
    }
}
