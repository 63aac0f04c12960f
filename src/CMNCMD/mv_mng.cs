using UnityEngine;

namespace CMNCMD
{
}
