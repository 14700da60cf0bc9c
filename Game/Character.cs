using UnityEngine;

/// <summary>
/// Health of anything that can be shot: the helicopter and every enemy.
/// </summary>
public class Character : MonoBehaviour
{
	public float health = 100.0f;
	public float currentHealth;
	public GameObject explosionResource;
	public GameObject powerUpResource;

	public virtual void Start ()
	{
		currentHealth = health;
	}

	public virtual void Update ()
	{
	}

	/// <summary>
	/// Lowers the health by damage; true once it is down to 0, where it stays.
	/// </summary>
	public virtual bool hit (float damage)
	{
		currentHealth -= damage;
		if (currentHealth <= 0) {
			currentHealth = 0;
			return true;
		}
		return false;
	}

	public void heal ()
	{
		currentHealth = health;
	}

	/// <summary>
	/// The share of health left, from 0 to 1.
	/// </summary>
	public float Life {
		get { return currentHealth / health; }
		set { currentHealth = value * health; }
	}

	public GameObject ExplosionResource {
		get { return explosionResource; }
	}

	public GameObject PowerUpResource {
		get { return powerUpResource; }
	}
}
