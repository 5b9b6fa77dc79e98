using UnityEngine;

namespace com.cytanor.InputManager{
  //
  // com.cytanor.InputManager.GInputInterfaceUser13
  //
  public class GInputInterfaceUser13 : GInputInterfaceBase, GInputInterface
  {
  }
}
