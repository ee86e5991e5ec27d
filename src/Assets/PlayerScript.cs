/*
 * Moves the player with forces on its Rigidbody2D and tracks health, mana and oxygen through three
 * HealthbarScript bars. Update records key presses and runs PlayerLogic on a 0.01-second timer.
 * PlayerLogic applies drag, movement, jump, hover and gravity forces, then liquid effects, queued
 * keys and the death check. OnRagdollStart hands over to RagdollTimer and removes this script, so
 * nothing here runs afterwards.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerScript : MonoBehaviour
{
    private GameObject GameManager;

	public GameObject Healthbar;
	public GameObject ManaHealthbar;
	public GameObject OxygenHealthbar;

	public GameObject HoverParticleObject;

	public GameObject UICanvas;

	public int Gold;
	public Text GoldText;

	private float AirResistance = 0.1f;
	private float TerminalVelocity = 10;


	private float Horizontal;
	private float Vertical;
	private bool IsJump = false;
	private bool HasReleasedJumpForHover = false;

	private bool IsHover;

	private float DrownTimer = 1;
	private void Start()
    {
		GameManager = GameObject.FindGameObjectWithTag("GameManager");
	}

	public void DamagePlayer(float amount)
	{
		Healthbar.GetComponent<HealthbarScript>().Health -= amount;
	}

	float playerlogictimer = 0.01f;
	private bool IsHealKeyDown = false; //Keys pressed are kept until the player logic runs
	private bool IsRagdollKeyDown = false;
	void PlayerLogic()
	{
		Horizontal = Input.GetAxis("Horizontal");

		Vertical = Input.GetAxis("Vertical");

		// Drag is four times the current speed; at speed 2, an opposing horizontal force of 8 is
		// applied. At zero speed it becomes 0.1, but neither drag branch fires then.
		AirResistance = GetComponent<Rigidbody2D>().velocity.magnitude * 4;

		if (AirResistance <= 0)
		{
			AirResistance = 0.1f;
		}


		if (GetComponent<Rigidbody2D>().velocity.x > 0)
		{
			GetComponent<Rigidbody2D>().AddForce(new Vector2(-AirResistance, 0));
		}
		if (GetComponent<Rigidbody2D>().velocity.x < 0)
		{
			GetComponent<Rigidbody2D>().AddForce(new Vector2(AirResistance, 0));
		}

		GetComponent<Rigidbody2D>().AddForce(new Vector2(Horizontal * Time.deltaTime * 700, 0));

		// Only downward input adds vertical force.
		if (Vertical < 0)
		{
			GetComponent<Rigidbody2D>().AddForce(new Vector2(0, Vertical * Time.deltaTime * 200));
		}

		// One impulse of 120 per jump; IsJump is cleared only by OnCollisionEnter2D.
		if (Input.GetAxis("Jump") > 0 && IsJump == false)
		{
			GetComponent<Rigidbody2D>().AddForce(new Vector2(0, 1200 * 0.1f));
			IsJump = true;
		}


		// Hovering needs the jump key to be released once after jumping and then held again. Mana
		// refills by 2 per tick while IsJump is false.
		if (IsJump)
		{
			if (Input.GetAxis("Jump") <= 0)
			{
				HasReleasedJumpForHover = true;
			}
		}
		else
		{
			HasReleasedJumpForHover = false;
			ManaHealthbar.GetComponent<HealthbarScript>().Health += 2;
		}


		IsHover = false;
		// Hover needs more than 0.5 mana and costs 0.7 per tick.
		if (HasReleasedJumpForHover && Input.GetAxis("Jump") > 0 && ManaHealthbar.GetComponent<HealthbarScript>().Health > 0.5f)
		{
			IsHover = true;

			GetComponent<Rigidbody2D>().AddForce(new Vector2(0, 270 * Time.deltaTime));

			ManaHealthbar.GetComponent<HealthbarScript>().Health -= 0.7f;
		}

		HoverParticleObject.SetActive(IsHover);
		

		// The extra downward force of 4 stops once speed reaches TerminalVelocity.
		if (GetComponent<Rigidbody2D>().velocity.magnitude < TerminalVelocity)
		{
			GetComponent<Rigidbody2D>().AddForce(new Vector2(0, -4f));
		}




		// Liquid types 4 and 12 push the player up with force 7 while its upward speed is below 1,
		// and drain 0.2 oxygen per tick. Outside liquid, oxygen refills by 1 per tick, and
		// HealthbarScript caps it.
		if (GameManager.GetComponent<GameManager>().IsInLiquid(transform.position, 4)
			|| GameManager.GetComponent<GameManager>().IsInLiquid(transform.position, 12))
		{
			if (GetComponent<Rigidbody2D>().velocity.y < 1)
			{
				GetComponent<Rigidbody2D>().AddForce(new Vector2(0, 7));
			}

			OxygenHealthbar.GetComponent<HealthbarScript>().Health -= 0.2f;
		}
		else
		{
			OxygenHealthbar.GetComponent<HealthbarScript>().Health += 1f;
		}


		// Type 12 also costs 2 health per tick.
		if (GameManager.GetComponent<GameManager>().IsInLiquid(transform.position, 12))
		{
			Healthbar.GetComponent<HealthbarScript>().Health -= 2f;
		}






		// With oxygen empty, each second counted down costs 20 health. DrownTimer is not reset
		// when oxygen returns, so a partial countdown carries over.
		if (OxygenHealthbar.GetComponent<HealthbarScript>().Health <= 0)
		{
			DrownTimer -= Time.deltaTime;
		}

		if (DrownTimer <= 0)
		{
			DrownTimer = 1;

			Healthbar.GetComponent<HealthbarScript>().Health -= 20;
		}



		if (IsHealKeyDown)
		{
			IsHealKeyDown = false;
			Healthbar.GetComponent<HealthbarScript>().Health += 10;
		}

		if (IsRagdollKeyDown)
		{
			IsRagdollKeyDown = false;
			OnRagdollStart();
		}


		if (Healthbar.GetComponent<HealthbarScript>().Health <= 0)
		{
			OnRagdollStart();
		}
	}
    private void Update()
    {
		GoldText.text = "Gold: " + Gold;

		if (Time.timeScale > 0) //Not the keys pressed while paused
		{
			// The OR keeps a press queued until PlayerLogic consumes it, because GetKeyDown is
			// true for only one frame and the logic may skip that frame.
			IsHealKeyDown = IsHealKeyDown || Input.GetKeyDown(KeyCode.F);
			IsRagdollKeyDown = IsRagdollKeyDown || Input.GetKeyDown(KeyCode.G);
		}

        playerlogictimer -= Time.deltaTime;
        if (playerlogictimer <= 0)
        {
            playerlogictimer = 0.01f;
            PlayerLogic();
        }

	}

	/// <summary>
	/// Enables the ragdoll timer, hides the UI with a zero scale factor, and swaps the box collider
	/// for a capsule. Destroy(this) comes last, and its removal is what makes GameManager stop
	/// damaging the player.
	/// </summary>
	private void OnRagdollStart()
	{
		GetComponent<RagdollTimer>().EnableRagdollTimer();

		UICanvas.GetComponent<Canvas>().scaleFactor = 0;

		Destroy(GetComponent<BoxCollider2D>());
		gameObject.AddComponent<CapsuleCollider2D>();

		Destroy(this);
	}

    /// <summary>
    /// Any collision clears IsJump, including with walls or enemies, and allows another jump.
    /// </summary>
    private void OnCollisionEnter2D(Collision2D collision)
    {
		IsJump = false;
	}
}
