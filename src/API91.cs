/*
 * Declares an APIBase subclass that adds no members of its own.
 */
using UnityEngine;

public class API91 : APIBase {
}
