/*
 * Redirects a character's velocity when it touches the bouncer, based on the contact normal. Flat
 * contact reverses the moving axis. A slanted normal turns horizontal speed into vertical speed or
 * the reverse, keeping its magnitude.
 */
using UnityEngine;

public class Bouncer : DashReacter 
{
	public override string touch(MainChar mChar, Vector3 normal)
	{
		base.touch(mChar, normal);
		// Checks run horizontal first, so only the first matching case applies. With vX 5 and
		// normal (-0.7, 0.7), normal.y becomes 1, giving vY 5 and vX 0.
		if(mChar.vX > 0 && normal.x < 0)
		{
			if(normal.y != 0)
			{
				if(normal.y > 0)
				{
					normal.y = 1;
				}
				else
				{
					normal.y = -1;
				}
				mChar.vY = mChar.vX * normal.y;
				mChar.vX = 0;
			}
			else
			{
				mChar.vX = -mChar.vX;
			}
		}
		else if(mChar.vX < 0 && normal.x > 0)
		{
			if(normal.y != 0)
			{
				if(normal.y > 0)
				{
					normal.y = 1;
				}
				else
				{
					normal.y = -1;
				}
				mChar.vY = mChar.vX * -normal.y;
				mChar.vX = 0;
			}
			else
			{
				mChar.vX = -mChar.vX;
			}
		}
		else if(mChar.vY > 0 && normal.y < 0)
		{
			if(normal.x != 0)
			{
				if(normal.x > 0)
				{
					normal.x = 1;
				}
				else
				{
					normal.x = -1;
				}
				mChar.vX = mChar.vY * normal.x;
				mChar.vY = 0;
			}
			else
			{
				mChar.vY = -mChar.vY;
			}
		}
		else if(mChar.vY < 0 && normal.y > 0)
		{
			if(normal.x != 0)
			{
				if(normal.x > 0)
				{
					normal.x = 1;
				}
				else
				{
					normal.x = -1;
				}
				mChar.vX = mChar.vY * -normal.x;
				mChar.vY = 0;
			}
			else
			{
				mChar.vY = -mChar.vY;
			}
		}
		
		// Turns off collision between the character and the bouncer so it does not bounce again
		// straight away. The character's Puppet turns it back on after 2 in touch2, receiving the
		// collider through the object array.
		Physics.IgnoreCollision(mChar.collider, this.collider);
		mChar.GetComponent<Puppet>().WaitToDo(touch2, 2, null, 0, true, new object[] {mChar.collider});
		return "bouncer";
	}
	
	private void touch2(object[] objs)
	{
		Physics.IgnoreCollision((Collider)objs[0], this.collider, false);
	}
}
