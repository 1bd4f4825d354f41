using UnityEngine;

public class MovementController : MonoBehaviour {

	public float				m_runSpeed = 8f;
	public float				m_groundDamping = 20f; // how fast do we change direction? higher means faster
	public float				m_inAirDamping = 5f;
	public float				m_jumpHeight = 3f;

	// Use this for initialization
	void Awake()
	{
		m_animator = GetComponent<Animator>();
		m_audio = GetComponent<AudioSource>();
		m_controller = GetComponent<CharacterController2D>();
	}

	void Update()
	{
		// Read here, where a key press is seen exactly once, and kept for the next physics step.
		if (Input.GetKeyDown(KeyCode.UpArrow))
			m_jump = true;
	}

	void FixedUpdate() {
		m_velocity = m_controller.velocity;
		// Clears vertical speed whenever the rigidbody's vertical velocity fell since the previous
		// step.
		if (m_previousVelocity > rigidbody2D.velocity.y)
			m_velocity.y = 0;

		if (Input.GetKey(KeyCode.RightArrow))
		{
			m_animator.SetBool("walk", true);
			m_normalizedHorizontalSpeed = 1;
			// Facing is flipped by negating x scale, only when currently facing the other way.
			if (transform.localScale.x < 0f)
				transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z);
		}
		else if (Input.GetKey(KeyCode.LeftArrow))
		{
			m_animator.SetBool("walk", true);
			m_normalizedHorizontalSpeed = -1;
			if (transform.localScale.x > 0f)
				transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z);
		}
		else
		{
			m_normalizedHorizontalSpeed = 0;
			m_animator.SetBool("walk", false);
			// On a vine the idle animation is not forced.
			if (!Player.Instance.JumpLock)
				m_animator.Play("static");
		}

		// Jumping is blocked on vines; m_jumpHeight is applied as upward speed.
		if (m_jump && !Player.Instance.JumpLock)
		{
			m_velocity.y = m_jumpHeight;
			m_animator.Play("saut");
			m_audio.Play();
		}
		m_jump = false;

		// apply horizontal speed smoothing it. dont really do this with Lerp. Use SmoothDamp or something that provides more control
		var smoothedMovementFactor = m_controller.isGrounded ? m_groundDamping : m_inAirDamping; // how fast do we change direction?
		// Fraction of the gap closed per step: a 0.02 s step times 20 closes 40% on ground, times
		// 5 closes 10% in air.
		m_velocity.x = Mathf.Lerp(m_velocity.x, m_normalizedHorizontalSpeed * m_runSpeed, Time.deltaTime * smoothedMovementFactor);

		m_controller.move(m_velocity * Time.deltaTime);
		// Kept for the comparison at the start of the next step.
		m_previousVelocity = rigidbody2D.velocity.y;
	}

	#region PrivateVariables
	private Animator			m_animator;
	private AudioSource			m_audio;

	private float				m_normalizedHorizontalSpeed = 0;
	private float				m_previousVelocity = 0;
	private bool				m_jump = false;

	private CharacterController2D	m_controller;
	private RaycastHit2D			m_lastControllerColliderHit;
	private Vector3					m_velocity;
	#endregion
}
