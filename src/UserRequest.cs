/*
 * Request body with only an openid, sent for the game data and rank queries.
 */
using UnityEngine;

[SerializeField]
public class UserRequest
{
    public string openid;
}
