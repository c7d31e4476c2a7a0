/*
 * Moves the player at a constant speed and handles jumps and contacts. While canMove is set,
 * FixedUpdate keeps the horizontal velocity at X in the facing direction. Jump, which is
 * subscribed to Evento.Pulo, only acts while the ground-check circle overlaps whatIsGround. A Win
 * contact stops movement, a Death contact freezes the body, and a Troca contact reverses the
 * facing. DesSetRigidbody unfreezes the body only once _startGame is true.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
	public bool _startGame;
	//Def de animação
	public Animator _anim;
	[Header("Configurações Gerais")]
	public float Y;
	public float X;
	public Rigidbody2D _rb;

	[Header("Configuração do chão")]
	public Transform groundCheck;
	public float groundCheckRadius;
	public LayerMask whatIsGround;
	[SerializeField]
	bool canMove;
	/// <summary>
	/// Sign of the horizontal part of a jump: it is 1 at start and takes a Props wall's factor on a
	/// Troca contact.
	/// </summary>
	public static int factor;
    public AudioManager audioAcess;

    public bool grounded()
    {
		return Physics2D.OverlapCircle (groundCheck.position, groundCheckRadius, whatIsGround);
    }

    // Use this for initialization
    void Start ()
    {
		factor = 1;
		Evento.StartGame += StartGame;
		Evento.PauseGame += SetRigidbody;
		Evento.Pulo += Jump;
		Evento.DesPauseGame += DesSetRigidbody;
	}
	void OnDestroy ()
	{
		Evento.StartGame -= StartGame;
		Evento.PauseGame -= SetRigidbody;
		Evento.Pulo -= Jump;
		Evento.DesPauseGame -= DesSetRigidbody;
	}

	void StartGame(){
		if(transform.localScale.x < 0.00f){
				transform.localScale = new Vector3 (transform.localScale.x * -1, transform.localScale.y, transform.localScale.z);
			}

		factor =1;
		DesSetRigidbody();
	}

	public void Jump()
	{
		if(canMove && grounded())
		{
			Jump(X,Y);
		}
	}

	//Anda constantemente para frente
	void FixedUpdate()
	{
		_anim.SetBool ("Grounded", grounded());
		if (canMove) {
			// Example: X 4 with an x scale of -1 gives -4.
			_rb.velocity = new Vector2(transform.localScale.x * X, _rb.velocity.y);
		}
	}

	//Metodo de pulo
	public void Jump(float moveSpeedJumpX, float moveSpeedJumpY)
	{
		// The horizontal speed uses factor rather than the scale, so after a wall with factor -1
		// and X 4 the jump pushes at -4.
		_rb.velocity = new Vector2(factor*moveSpeedJumpX, moveSpeedJumpY);
		HUDManager.Pulos++;
        audioAcess.PuloSound();
    }
	public void SetRigidbody()
	{
		canMove = false;
		_rb.isKinematic = true;
	}
	public void DesSetRigidbody()
	{
        if (_startGame)
        {
            canMove = true;
            _rb.isKinematic = false;
        }
	}

	void OnCollisionEnter2D(Collision2D hit)
	{
		if (hit.gameObject.layer == LayerMask.NameToLayer("Win")) {
			canMove = false;
			Evento.winGame ();
		}
		if (hit.gameObject.layer == LayerMask.NameToLayer ("Death")) {
			_anim.SetTrigger ("Death");
			SetRigidbody ();
			PlayerCamera.canTarget = false;
			Evento.deathGame ();
		}
		if (hit.gameObject.layer == LayerMask.NameToLayer ("Troca")) {
			Props parede = hit.transform.GetComponent<Props> ();
			factor = parede.factor;
			parede.ActiveObjects ();
			transform.localScale = new Vector3 (transform.localScale.x * -1, transform.localScale.y, transform.localScale.z);
		}

	}

	void OnTriggerEnter2D(Collider2D hit)
	{
		if (hit.gameObject.layer == LayerMask.NameToLayer ("Follow")) {
			PlayerCamera.canTarget = true;
		}
		if (hit.gameObject.layer == LayerMask.NameToLayer ("Desfollow")) {
			PlayerCamera.canTarget = false;
		}

		if (hit.tag == "Coin") {
			// Untagging stops later overlaps from handling the same coin again.
			hit.tag = "Untagged";
			hit.transform.GetComponent<Coin> ().canFollow = true;
		}
	}

}
