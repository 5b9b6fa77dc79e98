using UnityEngine;

namespace com.cytanor.InputManager{
  //
  // com.cytanor.InputManager.GInputInterfaceUser1
  //
  public class GInputInterfaceUser1 : GInputInterfaceBase, GInputInterface{
  }
}
