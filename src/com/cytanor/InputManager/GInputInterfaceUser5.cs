using UnityEngine;

namespace com.cytanor.InputManager{
  //
  // com.cytanor.InputManager.GInputInterfaceUser5
  //
  public class GInputInterfaceUser5 : GInputInterfaceBase, GInputInterface
  {
  }
}
